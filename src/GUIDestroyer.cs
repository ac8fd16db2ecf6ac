/*
 * After a scene loads, destroys this interface object when the loaded level ID is below
 * GameManager.GameLevelOffset.
 */
using UnityEngine;

public class GUIDestroyer : MonoBehaviour
{
    public GUIDestroyer()
    {

    }

    void OnLevelWasLoaded()
    {
        if (KQSceneManager.LoadedLevelID < GameManager.GameLevelOffset)
        {
            Debug.Log(KQSceneManager.LoadedLevelID);
            Destroy(gameObject);
            
            Debug.Log("destroying gui");
        }
    }
}
