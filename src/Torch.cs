/*
 * A bonus-level torch that is held by the player. It lights its bone-attached mesh and a flame
 * particle that follows "Torch Tip". It enables its collider and parents itself to the player, so
 * its trigger marks each "BonusLevelObject" tile it touches to stay lit. It burns out after more
 * than moveMax player moves or when the player reaches the end. At that point OnDisable plays the
 * go-out sound, destroys the flame and clears IsHoldingTorch.
 */
using UnityEngine;

public class Torch : Item {
	
	public static bool IsHoldingTorch = false;
	
	private int moveCounter;
	private int moveMax = 3;
	private GameObject torch;
	private Transform torchTip;
	
	/// <summary>
	/// Flags and subscriptions are set before base.OnEnable, because that call runs Activate, and
	/// instantiate decides whether the torch is moved onto the player.
	/// </summary>
	protected override void OnEnable ()
	{
		
		// subscribe to kaia's move start event
		instantiate = true;
		IsHoldingTorch = true;
		KaiaSimpleMoveController.PostMoveEvent += PostMoveEventHandler;
		EventPublisher.PlayerReachedEnd += PlayerReachedEndHandler;
		base.OnEnable ();
		// sfxPlayer is fetched inside base.OnEnable, so it can only be configured after that call.
		sfxPlayer.loop = false;
		sfxPlayer.playOneShot = true;
		sfxPlayer.PlayAudio(1); // ignite
		sfxPlayer.playOneShot = false;
		sfxPlayer.loop = true;
		sfxPlayer.PlayAudio(0); // flame
	}
	
	private void PlayerReachedEndHandler (){
		// cleanup
		IsHoldingTorch = false;
		this.enabled = false;
	}
	
	public override bool ValidateItemUse ()
	{
		if(GameManager.Instance.levelType != LevelType.Bonus)
			return false;

		return true;
	}
	
	public override void Activate ()
	{
		Debug.Log("Torch activating");
		
		if(!torch){
			torch = kaia.transform.Find ("Kaia/Main_Node/Root_Kaia/Hips/BackA_M/BackB_M/Chest_M/Scapula_R/Shoulder_R/Elbow_R/Wrist_R/torch").gameObject;
		}
		torchTip = torch.transform.Find("Torch Tip");
		// enable mesh for torch
		torch.renderer.enabled = true;
		torch.SetActiveRecursively(true);
		// enable particle to flame
		particleInstance = Instantiate(particlePrefab, torchTip.position, Quaternion.identity) as GameObject;
		// The flame is not parented to the tip; TorchFlameOffset copies the tip's position and
		// rotation every frame.
		particleInstance.GetComponent<TorchFlameOffset>().target = torchTip;
		
		base.Activate ();
		
		// make collider active 
		this.collider.enabled = true;

		// Parenting keeps the trigger collider on the player as they move.
		this.transform.parent = kaia.transform;
		// when kaia moves, move this object to its position

	}
	
	private void PostMoveEventHandler (object sender, KaiaPostSimpleMoveEventArgs e)
	{
		KaiaSimpleMoveController tmpSender = sender as KaiaSimpleMoveController;
		if(tmpSender.tag == "Player")
		{
			moveCounter++;
			// Only moves whose sender is tagged "Player" count; with moveMax at 3, the fourth such
			// move ends the torch.
			if(moveCounter > moveMax)
			{
				this.enabled = false;
				// Reparented after disabling, so the torch no longer follows the player.
				this.transform.parent = GameObject.Find("InventoryManager").transform;
			}
		}
	}
	
	protected override void OnDisable ()
	{
		// The base call puts the torch back at its saved position and clears itemInUse.
		base.OnDisable();
		// reset variables
		moveCounter = 0;
		// reset delegates
		KaiaSimpleMoveController.PostMoveEvent -= PostMoveEventHandler;
		EventPublisher.PlayerReachedEnd -= PlayerReachedEndHandler;
		
		if(torch){
			torch.renderer.enabled = false;
		}
		if(sfxPlayer){
			sfxPlayer.loop = false;
			sfxPlayer.playOneShot = true;
			sfxPlayer.PlayAudio(2); // go out
		}
		Destroy (particleInstance);
		IsHoldingTorch = false;
		
	}
	
	void OnTriggerEnter (Collider hit)
	{
		if(hit.gameObject.tag == "BonusLevelObject"){
			
			BonusLevelTile bonusTile = hit.gameObject.GetComponent<BonusLevelTile>();
			
			// The tile is enabled with stayLit set, so it stays lit.
			bonusTile.stayLit = true;
			bonusTile.enabled = true;
		}
	}
}
