/*
 * On disable, resets the camera fade, shows the loading screen and loads scene levelID.
 */
using UnityEngine;

public class OnDisable_LoadLevel : MonoBehaviour 
{
    public int    levelID = 3;

    void OnDisable()
    {
        CameraFade.InstantReset();
        LoadingScreen.Load();
        KQSceneManager.LoadScene(levelID);
    }
}
