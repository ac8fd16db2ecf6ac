/*
 * Appends the player's time to this label, then loops two colour tweens without end. After 3 s the
 * first plays forward and 0.5 s later the best-time one follows; 3 s on they reverse in the
 * opposite order, and Fade starts again.
 */
using UnityEngine;
using System.Collections;

public class OnStartYourTime : MonoBehaviour {
	
	public TweenColor tweenScript;
	public TweenColor tweenScriptBest;
	
	void Start()
	{
		UILabel label = this.GetComponent<UILabel>();
		label.text += " " + Util.CalculateTime(GameManager.Instance.playerTime);
		
		StartCoroutine("Fade");
	}
	
	IEnumerator Fade() {
		yield return new WaitForSeconds (3f);
		tweenScript.Play (true);
		yield return new WaitForSeconds (0.5f);
		tweenScriptBest.Play (true);
		StartCoroutine ("FadeOut");
	}
	
	IEnumerator FadeOut()
	{
		yield return new WaitForSeconds (3f);
		tweenScriptBest.Play (false);
		yield return new WaitForSeconds (0.5f);
		tweenScript.Play (false);
		StartCoroutine ("Fade");
	}
}
