/*
 * Closes a popup on click by destroying the object two levels above this one.
 */
using UnityEngine;

public class Cancel : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
	
	}
	
	void OnClick()
    {
        Destroy(transform.parent.transform.parent.gameObject);
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
