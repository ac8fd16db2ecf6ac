/*
 * Fades the main camera in when enabled. Once startFadeOut seconds pass, it calls the fade-out
 * every frame. With disableOnFinish, it deactivates the object after the fade-out time too.
 */
using UnityEngine;

public class OnToggle_Fade : MonoBehaviour
{
	private float timer;
	public float fadeInTime = 2.0f;
	public float startFadeOut = 5.0f;
	public float fadeOutTime = 2.0f;
	public bool disableOnFinish;
	
	void OnEnable()
	{
		timer = 0;
		CameraFade.FadeInMain(fadeInTime);
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{
		timer += Time.deltaTime;
		
		if (timer >= startFadeOut)
		{
			CameraFade.FadeOutMain(fadeOutTime);
		}
		
		
		if (disableOnFinish && timer >= (startFadeOut + fadeOutTime))
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
