/*
 * Digs at the player's position. It shows the shovel mesh on the wrist bone, raises ItemUse as
 * ItemType.Shovel even when golden, plays "Dig" and drops dirt particles after 0.7 s. The dig is
 * resolved by FindItem, which Bomb also calls. FindItem maps a roll to a coin count for
 * coinPickUp.CollectCoins and sets itemFound. HideShovel reads itemFound to decide how long the
 * shovel stays visible.
 */
using UnityEngine;
using System.Collections;

public class Shovel : Item {

	public CoinPickup coinPickUp;
	public bool isGolden;
	private int randomItem;
	private GameObject shovel;
	
	public GameObject gemFinder;
	
	private bool itemFound;
	
	public override void Activate ()
	{
		base.Activate ();
		if(!shovel){
			shovel = kaia.transform.Find ("Kaia/Main_Node/Root_Kaia/Hips/BackA_M/BackB_M/Chest_M/Scapula_R/Shoulder_R/Elbow_R/Wrist_R/Shovel").gameObject;
		}
		itemFound = false;
		// enable mesh for shovel
		shovel.renderer.enabled = true;
		// event triggered that player has in fact used shovel
		EventPublisher.OnItemUse(this, ItemType.Shovel);
		// trigger animation of dig... play dirt particle when shovel hits ground, distribute coins with CoinPickup script
		
		kaiaAnimClipName = "Dig";
		Animate ();
		this.StartCoroutine (SpawnDirt());


		// Standing within half a unit of gemFinder forces roll 0, the lowest bracket: 0 to 8
		// coins, or 3 to 5 when golden.
		if(Vector3.Distance (kaia.transform.position,gemFinder.transform.position) < .5f)
		{
			Debug.Log("gem finder");
			this.FindItem(0, kaia.transform.position, 0f);
		} else {

			this.FindItem(Random.Range(0,30), kaia.transform.position, 0f);
		}
		
		// Started after FindItem, so itemFound is already set when HideShovel checks it before its
		// first wait.
		this.StartCoroutine ( HideShovel() );
	}
	
	public void FindItem( int randomItem, Vector3 position, float zOffset) {
		
		// During the tutorial on "Box_Edges_08" at step 1 or 2, the result is always 8 coins and
		// no roll is used.
		if(KQSceneManager.LoadedLevelName == "Box_Edges_08" && Tutorial.TutorialActive){
			
			GameObject tutorial = GameObject.Find("Tutorial");
			
			if(tutorial && tutorial.GetComponent<TutorialItemAsian>()){
				
				if(tutorial.GetComponent<TutorialItemAsian>().tutorialIndex == 2 || tutorial.GetComponent<TutorialItemAsian>().tutorialIndex == 1){
					Debug.Log("FUUCK");
					this.StartCoroutine (coinPickUp.CollectCoins(8, position, zOffset));	
					AchievementManager.SetAchievementAdditive ("KQ.Treasure_Hunter");	
					return;
				}
			}
		}
		
		if(!isGolden){
			// Non-golden brackets: rolls 0–4 give 0 to 8 coins, 5–9 give 10, 10–14 give 25, 15–19
			// give 50, and 20–29 give nothing. For example, a roll of 12 pays 25.
			if(randomItem < 5){
				int spawnCount = Random.Range(0,9);
				this.StartCoroutine (coinPickUp.CollectCoins(spawnCount, position, zOffset));
				itemFound = true;
				
				
			} else if(randomItem < 10){
				this.StartCoroutine (coinPickUp.CollectCoins(10, position, zOffset));
				itemFound = true;
				
			} else if(randomItem < 15){
				this.StartCoroutine (coinPickUp.CollectCoins(25, position, zOffset));
				itemFound = true;
				
			}else if(randomItem < 20){
				this.StartCoroutine (coinPickUp.CollectCoins(50, position, zOffset));
				itemFound = true;
				
			}
		} else if(isGolden && randomItem < 27){
			
			// Golden brackets: rolls 0–24 give 3 to 5 coins, 25–26 give 100, and 27–29 give
			// nothing.
			if(randomItem < 25){
				int spawnCount = Random.Range(3,6);
				this.StartCoroutine (coinPickUp.CollectCoins(spawnCount, position, zOffset));
				itemFound = true;
				
			} else if(isGolden && randomItem < 27){
				this.StartCoroutine (coinPickUp.CollectCoins(100, position, zOffset));
				itemFound = true;
				
			}
		}
		
		if(itemFound){
			AchievementManager.SetAchievementAdditive ("KQ.Treasure_Hunter");	
		}
	}
	
	private IEnumerator SpawnDirt (){
		yield return new WaitForSeconds(.7f);
		particleInstance = Instantiate(particlePrefab, kaia.transform.position, particlePrefab.transform.rotation) as GameObject;
		Destroy (particleInstance , .5f);
	}
	
	private IEnumerator HideShovel (){
		
		// The shovel stays visible 2 s after a find and 1.25 s otherwise; disabling it then clears
		// itemInUse.
		if( itemFound ){
			yield return new WaitForSeconds(2f);
		} else {
			yield return new WaitForSeconds(1.25f);		
		}
		shovel.renderer.enabled = false;
		this.enabled = false;
	}
	
}
