/*
 * Plays the idle animation once IntroAnimComplete is called.
 */
using UnityEngine;

public class IntroDog : MonoBehaviour {

	public void IntroAnimComplete () {
		animation.Play("idle");
	
	}
	}
