using UnityEngine;

public class DestroyWhenTouched : MonoBehaviour {

	public GameObject tileExplosion;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			
		}	
		
	}
}
