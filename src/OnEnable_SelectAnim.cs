/*
 * Plays this object's animation only when enabled while the static hasPlayed is false, then sets
 * it, so later enables of any instance skip playback. It plays the default clip, or, when
 * useDefault is false, the clip whose name is the default clip's name plus altSuffix.
 */
using UnityEngine;

public class OnEnable_SelectAnim : MonoBehaviour 
{
    public static bool hasPlayed = false;
    public static bool useDefault = true;

    private string animName;
    public string altSuffix = " - Center Version";
    
	void OnEnable()
    {
        if (hasPlayed == false)
        {
            if (useDefault == true)
            {
                animation.Play();
            }
            else
            {
                animName = animation.clip.name + altSuffix;
                animation.Play(animName);
            }

            hasPlayed = true;
        }
    }
	
	void Update () 
    {
	
	}
}
