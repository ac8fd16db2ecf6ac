/*
 * Fades this object's AudioSource from the music volume to silence over a span given as fractions
 * of the clip length, then restarts or stops it. timer only advances while the clip plays.
 */
using UnityEngine;

public class FadeAudio : MonoBehaviour {

	private float timer = 0;
	private float fadeStartPoint = 0;
	private float fadeEndPoint = 0;
	private float tempVolume = 0;
	public float fadeStart = 0.8f;
	public float fadeEnd = 1.0f;
	public bool disableOnFinish = false;
	public bool resetOnFinish = false;
	
	void	OnEnable () {
		timer = 0;
		fadeStartPoint = audio.clip.length * fadeStart;
		fadeEndPoint = audio.clip.length * fadeEnd;
	}
	
	void Update () {
		
		if(audio && audio.isPlaying)
		{
			
			timer += Time.deltaTime;
			
			if(timer >= fadeStartPoint && timer < fadeEndPoint)
			{
				// For example, a 10-second clip with the default fractions fades from 8 s to 10 s,
				// and at 9 s the volume is half of AudioManager.MusicVolume.
				tempVolume = AudioManager.MusicVolume * ((fadeEndPoint-timer) / (fadeEndPoint-fadeStartPoint));
				audio.volume = tempVolume;
			}
			
			
			// The clip stops on reaching its length, before timer does, so the frame that will reach
			// the end point finishes it.
			if(timer + Time.deltaTime >= fadeEndPoint)
			{
				
				Debug.Log("Music Faded!");
				if(resetOnFinish)
				{
					timer = 0;
					audio.volume = AudioManager.MusicVolume;
					audio.Play();
				}
				else
				{
					audio.Stop();
				}
				
				if(disableOnFinish)
				{
					this.enabled = false;
				}
			}
			
			
		}
		
	}
}
