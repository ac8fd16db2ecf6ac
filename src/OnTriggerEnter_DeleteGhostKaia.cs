/*
 * When a Player-tagged collider enters the trigger, destroys one object tagged "Ghost Kaia", if
 * one is found.
 */
using UnityEngine;

public class OnTriggerEnter_DeleteGhostKaia : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			GameObject GhostKaia = GameObject.FindGameObjectWithTag("Ghost Kaia");
			if(GhostKaia) {
				Destroy(GhostKaia);
			}
		}
	}
}
