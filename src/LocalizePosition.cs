/*
 * Moves the object to one of two local positions, depending on whether the current language is
 * English.
 */
using UnityEngine;

public class LocalizePosition : MonoBehaviour {

	public Vector3 EnglishPos;
	public Vector3 NonEnlighPos;
	
	public void OnLocalize(Localization loc){
		if(loc){ 
			if(loc.currentLanguage == "English"){
				transform.localPosition = EnglishPos;
			}else{
				transform.localPosition = NonEnlighPos;	
			}
		}
	}
	
	/// <summary>
	/// Applies the current language as soon as the object is enabled.
	/// </summary>
	void OnEnable(){
		if(Localization.instance != null) { OnLocalize(Localization.instance); }
	}
}
