/*
 * Every four seconds, spawns the windTexture entry at index i at a random spot inside the camera
 * script's extents, at height 2, and removes it one second later. The loop starts in Start and
 * runs for as long as the object stays active.
 */
using UnityEngine;
using System.Collections;

public class WindSpawner : MonoBehaviour {

	public GameObject wind;
	public GameObject[] windTexture = new GameObject[2];
	public int i;
	public ScrollCameraScript cameraScript;
	
	// Use this for initialization
	void Start () {
		cameraScript = Camera.main.GetComponent<ScrollCameraScript>();
		StartCoroutine("SpawnWind");
	}
	
	IEnumerator SpawnWind () {
		while(true){
		yield return new WaitForSeconds(4f);
		wind = Instantiate(windTexture[i], new Vector3(Random.Range(cameraScript.leftExtent.x, cameraScript.rightExtent.x), 2f, Random.Range(cameraScript.topExtent.z, cameraScript.bottomExtent.z)), windTexture[i].transform.rotation) as GameObject;
		Destroy(wind, 1f);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
