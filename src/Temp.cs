/*
 * Empty MonoBehaviour: Start, Update and InitializeLevel all have empty bodies.
 */
using UnityEngine;

public class Temp : MonoBehaviour {

///////////////////////////// Initialize ////////////////////////////////////
	void Start() {

	}
	
	void Update() {

	}

	void InitializeLevel() {

	}
}
