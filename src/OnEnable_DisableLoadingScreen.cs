/*
 * Unloads the loading screen as soon as this object is enabled.
 */
using UnityEngine;

public class OnEnable_DisableLoadingScreen : MonoBehaviour 
{
    void OnEnable()
    {
        LoadingScreen.UnLoad();
    }
}
