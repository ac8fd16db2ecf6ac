using UnityEngine;

public class SpawnKaia : MonoBehaviour {
	
	public GameObject Kaia;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
