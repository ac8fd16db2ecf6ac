/*
 * Switches the music to track 1 whenever the credits object is enabled.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

    void OnEnable()
    {
        // play credits music
        AudioManager.Instance.ChangeMusic(1);
    }

}
