/*
 * Holds methods meant to be called by name through SendMessage: one plays the attached AudioSource
 * at a volume given as text, and the other tints the renderer's material yellow.
 */
using UnityEngine;

/* Summary: class containng methods to be used as callbacks.
 * Use when an object or script has a reference to an object that will instantiate a custom object.
 * This object will not be in the scene hierarchy to reference directly. It's instantiated at runtime.
 * Place this script on the Prefab game object AND/OR instantiated object.
 * 
 * Usage:
 * 	GetComponent(ClassName).SendMessage("MethodName", MethodParams, SendMessageOptions.DontRequireReceiver);
 */
public class CallbackExample : MonoBehaviour
{
	void PlaySound(string volume)
	{
		Debug.Log("called back");
		// float.Parse throws on text that is not a number, so in that case the sound does not
		// play.
		GetComponent<AudioSource>().volume = float.Parse(volume);
		GetComponent<AudioSource>().Play();
	}
	
	void ChangeToYellow()
	{
		renderer.material.color = Color.yellow;
	}
	
}
