using UnityEngine;

public class TorchFlameOffset : MonoBehaviour {
	
	public Transform target;  // Target object
	
	// every update, set position of spotlight to the target
	void Update () {
		transform.position = target.transform.position;
		transform.rotation = target.transform.rotation;

	}
}
