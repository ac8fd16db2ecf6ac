/*
 * Keeps one active object per tag: if another object with the same tag is found, this one destroys
 * itself and unloads the loading screen.
 */
using UnityEngine;

public class DestroyIfDuplicate : MonoBehaviour {

    void OnEnable()
    {
        GameObject[] loadingObject = GameObject.FindGameObjectsWithTag(gameObject.tag);

        foreach (GameObject go in loadingObject)
        {
            if (go != gameObject)
            {
                Destroy(gameObject);
                LoadingScreen.UnLoad();
            }
        }
        
    }

	// Update is called once per frame
	void Update () {
	
	}
}
