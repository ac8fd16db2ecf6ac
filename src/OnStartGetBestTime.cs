/*
 * Appends the formatted best time stored under the loaded level's name plus "_bestTime" (default
 * 0) to this label's text.
 */
using UnityEngine;

public class OnStartGetBestTime : MonoBehaviour {
	
	void Start()
	{
		UILabel label = this.GetComponent<UILabel>();
		label.text += " " + Util.CalculateTime(IOSDocumentPrefs.GetFloat(KQSceneManager.LoadedLevelName + "_bestTime", 0));
	}
}
