/*
 * Moves this marker object along a recorded level solution to preview the bonus level, and reveals
 * bonus tiles it passes through. Start places it at the object tagged Start, loads a text resource
 * named from the loaded level and pathType, and splits its first line on '+' into move strings.
 * StartPreview runs Preview, which picks a new target every half second, and Update lerps the
 * object between curPos and nextPos. Leaving an Exit trigger calls StopPreview, which hands the
 * camera back to the player, re-enables path input and destroys this object.
 */
using UnityEngine;
using System.IO;

public class BonusLevelTrigger : MonoBehaviour {
	public Vector3[] moveList = new Vector3[50];
	public string[] moveListString = new string[50]; 
	public Vector3[] moveListVectors = new Vector3[50];
	public Vector3 p;
	public int currentMove;
	public string levelMovement;
	public ScrollCameraScript cameraScript;
	private Vector3 curPos;
	private Vector3 nextPos;
	private float timer;
	private int posIndex;
	public string pathType = "_Perfect";
	private bool startPanning;
	public bool skipFlyThrough;
	public GameObject skipPreviewButton;
	
	protected virtual void Start () 
	{
		Debug.Log("Starting warg");
		
		transform.position = GameObject.FindWithTag("Start").transform.position;
		
		var reader = default(StringReader);
		
		TextAsset bindata= Resources.Load("Level Solutions/" + KQSceneManager.LoadedLevelName + pathType, typeof(TextAsset)) as TextAsset;
		Debug.Log("Level Solutions/" + KQSceneManager.LoadedLevelName + pathType);
        // Resources.Load returns null when no asset has that name, so reader stays null and the
        // component disables itself below.
        if (bindata) reader = new StringReader( bindata.text );
		
		if (reader == null) 
		{
			Debug.Log("puzzles.txt not found or not readable");
			enabled=false;
		} 
		else 
		{
			levelMovement = reader.ReadLine();
			// Only the first line is read, and each '+'-separated piece is matched against the
			// vector strings in Preview's switch.
			moveListString = levelMovement.Split('+'); 
		}
		
		cameraScript = Camera.main.GetComponent<ScrollCameraScript>();
		
		// Both ends start at the spawn point, so Update's lerp holds the object still until
		// Preview sets a target.
		curPos = transform.position;
		nextPos = transform.position;
		
	}
	
	void OnDisable()
	{
		
	}
	
	public void StartPreview(){
		
		StartCoroutine("Preview");
	}
	
	void Update ()
	{
		if(startPanning)
		{
			// timer grows by twice the frame time, so the lerp reaches nextPos after 0.5 seconds,
			// the same time Preview waits per step, and it stays clamped at nextPos after that.
			transform.position = Vector3.Lerp(curPos, nextPos, timer += Time.deltaTime * 2.0f);
		}
	}
	
	public System.Collections.IEnumerator Preview() {
		
		cameraScript.isFollowingFinger = false;
		
		// Solutions with three or fewer entries skip the walk.
		if(moveListString.Length > 3)
		{
			Debug.Log("I'm moving!");		
			
			// The loop runs one step past the last entry. When posIndex equals the length, the
			// object steps forward instead of reading a string, so 5 entries give 6 steps and
			// about 3 seconds.
			while (posIndex <= moveListString.Length)
			{
				curPos = transform.position;
				StartCoroutine(cameraScript.ShowActivatedObject(this.gameObject));
					if(posIndex == moveListString.Length)
					{
						nextPos = transform.position + Vector3.forward;
					}
					else {
					// A string that matches none of the four cases leaves nextPos where the last
					// step ended, so the object stays put for that step.
					switch (moveListString[posIndex])
					{
						case "(0.0, 0.0, 1.0)":
							nextPos = transform.position + Vector3.forward;
							break;
	
						case "(0.0, 0.0, -1.0)":
							nextPos = transform.position - Vector3.forward;
							break;
	
						case "(1.0, 0.0, 0.0)":
							nextPos = transform.position + Vector3.right;
							break;
	
						case "(-1.0, 0.0, 0.0)":
							nextPos = transform.position - Vector3.right;
							break;
					}
					}
				// Resetting timer restarts the lerp from the curPos captured at the top of this
				// iteration.
				timer = 0;
				startPanning = true;
				yield return new WaitForSeconds(0.5f);
				posIndex++;
			}//end while
		}
		
		yield return null;
	}
	
	protected virtual void OnTriggerEnter(Collider hit)
	{
		// Tiles tagged BonusLevelObject are shown as the preview passes. Tiles without their own
		// renderer use BonusLevelTile's myRenderer, and the tile component is enabled either way.
		if (hit.gameObject.tag == "BonusLevelObject") {
			Debug.LogWarning(this.gameObject.name);
			if(hit.gameObject.renderer != null)
				hit.gameObject.renderer.enabled = true;
			else
				hit.gameObject.GetComponent<BonusLevelTile>().myRenderer.enabled = true;
			hit.gameObject.GetComponent<BonusLevelTile>().enabled = true;
		}
	}
	
	protected virtual void OnTriggerExit(Collider hit)
	{
		if (hit.gameObject.tag == "Exit") 
		{
			// Leaving an Exit volume ends the preview, and the skip button is looked up by name
			// and hidden if it is found.
			StopPreview();
			skipPreviewButton = GameObject.Find("Skip Preview Button");
			if(skipPreviewButton)
			{
				skipPreviewButton.SetActiveRecursively(false);
			}
		}
	}
	
	public void StopPreview () 
	{
		//use same function to purge object before main camera can follow the player
		Camera.main.transform.parent = null; 
		cameraScript.enabled = true;
		cameraScript.FollowPlayer();
		// Destroy takes effect at the end of the frame, so the player lookup and camera calls
		// after it still run.
		Destroy(this.gameObject);
		GameObject.Find("Kaia Player").GetComponent<KaiaDrawPathInput>().enabled = true;
		cameraScript.ReAssignPlayer();
	}
 
}
