/*
 * When a Player-tagged collider enters the trigger, destroys the object named "dotsparent", if
 * present.
 */
using UnityEngine;

public class OnTriggerEnter_DeleteTutorial : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			GameObject tutorial = GameObject.Find("dotsparent");
			if(tutorial) {
				Destroy(tutorial);
			}
		}
	}
}
