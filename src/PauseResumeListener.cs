/*
 * Keeps one listener alive across scenes: the first instance renames itself, becomes instance and
 * survives scene loads, while later copies destroy their own objects. TriggerPause and
 * TriggerResume raise the matching events and then mute or restore the global audio volume after
 * the subscribers have run.
 */
using UnityEngine;

public class PauseResumeListener : MonoBehaviour {
	
	public static PauseResumeListener instance;
	public event System.Action PauseEvent;
	public event System.Action ResumeEvent;

	void Start() {
		if (instance == null) {
			name = "PauseResumeListener";
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (instance.gameObject != gameObject) {
			Destroy(gameObject);
		}
	}
	
	void TriggerResume() {
		Debug.Log("PauseResumeListener->TriggerResume");
		
		if (ResumeEvent != null) {
			Debug.Log("ResumeEvent");
			ResumeEvent();
		}
			
		Debug.Log("Unmuting Audio");
		AudioListener.volume = 1;
	}
	
	void TriggerPause() {
		Debug.Log("PauseResumeListener->TriggerPause");
		
		if(PauseEvent != null) {
			Debug.Log("ResumePause");
			PauseEvent();
		}
		
		Debug.Log("Muting Audio");
		AudioListener.volume = 0;
	}
}
