/*
 * Places a bomb where the player stands, plays the "PlaceBomb" animation, and half a second later
 * spawns the explosion and hides the "Bomb" child. At the same time, one linecast per entry in
 * directionArray looks for "Destructable" or "Floor" objects next to the bomb. Each hit rolls a
 * shovel find at that spot.
 */
using UnityEngine;
using System.Collections;

public class Bomb : Item {
	
	
	private Vector3 worldPoint;
	
	public Renderer myRenderer;
	public Shovel shovel;
	
	public float duration = 1f;
	
	private string tagString = "Destructable";
	
	/// <summary>
	/// The downward entry reaches the floor under the bomb; the other four reach its neighbours.
	/// </summary>
	Vector3[] directionArray = new Vector3[]{Vector3.forward, Vector3.right, -Vector3.up, -Vector3.right, -Vector3.forward};
	
	private void Awake(){
		// Set in Awake, which runs before OnEnable, so Item moves the bomb onto the player and
		// later returns it to its saved position.
		instantiate = true;
	}
	
	public override void Activate ()
	{
		base.Activate ();
		sfxPlayer.PlayAudio(0);
		// Animate reads this name, so it must be assigned before that call.
		kaiaAnimClipName = "PlaceBomb";	
		Debug.Log ("bomb");
		
		this.transform.Find("Bomb").gameObject.SetActiveRecursively(true);
		
		Animate ();
		this.StartCoroutine (SpawnExplosion ());
		
		for(int i = 0; i < directionArray.Length; i++)
		{
			this.StartCoroutine (CheckToDeactivate (directionArray[i], i));
		}
	}
	
	void Update(){
		
	}
	
	private IEnumerator SpawnExplosion (){
		yield return new WaitForSeconds(.5f);
		sfxPlayer.PlayAudio(1);
		Debug.Log (this.transform.position);
		particleInstance = Instantiate(particlePrefab, this.transform.position, particlePrefab.transform.rotation) as GameObject;
		
		this.transform.Find("Bomb").gameObject.SetActiveRecursively(false);
		Destroy (particleInstance , .5f);
		yield return new WaitForSeconds(1.5f);
		this.enabled = false;	
	}
	
	private IEnumerator CheckToDeactivate (Vector3 direction, int index)
	{
		
		RaycastHit hit;
		// The linecast starts half a unit up and runs one unit out. It is done at once, but its
		// result is only acted on after the same 0.5 s delay as the explosion.
		Physics.Linecast(this.transform.position + new Vector3(0f, 0.5f, 0f) ,  this.transform.position + direction, out hit );			
		Debug.DrawLine (this.transform.position + new Vector3(0f, 0.5f, 0f),  this.transform.position + direction, Color.red, 100);	
		yield return new WaitForSeconds(0.5f);
		if(hit.transform)
		{
			if(hit.transform.tag == tagString)
			{
				hit.transform.gameObject.SetActiveRecursively(false);
				IOSDocumentPrefs.SetInt(KQSceneManager.LoadedLevelName + "_foundBounsLevel", 1);
			}
			if(hit.transform.tag == tagString || hit.transform.tag == "Floor")
			{
				// The roll is 0 to 29 and feeds the shovel's non-golden or golden brackets.
				shovel.FindItem(Random.Range(0,30), hit.transform.position, 0f);
			}
		}
		yield return null;
	}

}
