/*
 * Moves to a randomly chosen "Floor" object, marks it with particles and clears itemInUse straight
 * away. It listens for item-use events. When a shovel or golden shovel is used while the player
 * stands on that spot, it removes the marker after half a second and disables itself. It cannot be
 * used on bonus levels.
 */
using UnityEngine;
using System.Collections;

public class GemFinder : Item{
	
	private void Awake(){
		instantiate = true;
		checkItemUseEvent = true;
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable ();				
	}
	
	public override void Activate ()
	{
		base.Activate ();

		GameObject[] floorArray = GameObject.FindGameObjectsWithTag("Floor");

		transform.position = floorArray[Random.Range(0,floorArray.Length)].transform.position;

		particleInstance = Instantiate(particlePrefab, this.transform.position, particlePrefab.transform.rotation) as GameObject;
		Item.itemInUse = false;
	}
	
	protected override void ItemUseHandler (object sender, ItemUseEventArgs e)
	{
		base.ItemUseHandler (sender, e);
		if((e.itemType == ItemType.Shovel || e.itemType == ItemType.GoldenShovel)){
			// Vector3 equality allows only a tiny tolerance, so the player must be on the marker's
			// exact position.
			if(kaia.transform.position == this.gameObject.transform.position){
				StartCoroutine(DestroyParticleEffect());
			}	
		}
	}
	
	private IEnumerator DestroyParticleEffect(){
		yield return new WaitForSeconds(.5f);
		Destroy (particleInstance);
		this.enabled = false;
	}

	public override bool ValidateItemUse(){
		if(GameManager.Instance.levelType == LevelType.Bonus)
			return false;

		return true;
	}
}
