/*
 * Base class for usable items. On enable it caches PlaySFX, subscribes to ItemUse when
 * checkItemUseEvent is set, and finds "Kaia Player". If that object is found it calls Activate,
 * first moving the item onto the player when instantiate is set; if not, the item disables itself.
 * Subclasses set both flags in Awake so they are ready before this runs. Disabling undoes the
 * subscription, restores the position and clears itemInUse, so a subclass ends its effect by
 * setting enabled to false.
 */
using UnityEngine;
using System.Collections;

public class Item : MonoBehaviour {
	public GameObject particlePrefab;
	
	private Vector3 originalPos;
	
	protected bool instantiate;
	
	protected bool checkItemUseEvent; // flags whether the item itself should use itemUse event
	
	protected GameObject kaia;
	
	protected GameObject particleInstance;
	// collect ref to kaia anim controller
	protected KaiaSimpleMoveAnimation kaiaAnim;

	// specify clip name
	protected string kaiaAnimClipName;
	
	protected PlaySFX sfxPlayer;
	
	private bool _isAnimating = false;
	
    /// <summary>
    /// Shared by all items: set by Activate and cleared when any item is disabled.
    /// </summary>
    public static bool itemInUse = false;
    
	public bool IsAnimating{ get{ return _isAnimating; } }
	
	protected virtual void OnEnable(){
        
		sfxPlayer = this.GetComponent<PlaySFX>();		
		if(checkItemUseEvent){
			EventPublisher.ItemUse += ItemUseHandler;      // subscribe to live notifications
		}
		kaia = GameObject.Find ("Kaia Player");
		
		if(kaia){
			kaiaAnim = kaia.GetComponent<KaiaSimpleMoveAnimation>();
			
			
			if(instantiate){
				// The position is saved here so that OnDisable can return the item to it.
				originalPos = this.transform.position;
				this.transform.position = kaia.transform.position;
				Debug.Log ("Kaia " + kaia.transform.position);
				Activate();
			} else {
				Activate ();
			}
		} else {
			this.enabled = false;
		}
	}
	
	
	
	protected virtual void OnDestroy(){
		OnDisable();
	}
	
	protected virtual void OnDisable(){
		
		if(checkItemUseEvent){
			EventPublisher.ItemUse -= ItemUseHandler;
		}
		if(instantiate){
			this.transform.position = originalPos;
		}
        itemInUse = false;
	}

	protected virtual void UpdateKaiaPosition(object sender, KaiaSimpleMoveEventArgs e){	
	}
	
	
	public virtual void Activate (){	
        AchievementManager.SetAchievement( "KQ.Use_an_Item", 1);
		itemInUse = true;
        
	}
	
	protected virtual void Animate (){

		if(kaiaAnimClipName != string.Empty){
			StartCoroutine (AnimateRoutine(kaiaAnimClipName));	
		}
	}
	
	private IEnumerator AnimateRoutine(string clipName){
		_isAnimating = true;
		// Start and end are the same position in Custom mode, so the named clip plays in place;
		// IsAnimating stays true until DoMove finishes.
		yield return StartCoroutine (kaiaAnim.DoMove(new KaiaSimpleMoveEventArgs(kaia.transform.position,
																			 kaia.transform.position,
																			 MovementMode.Custom,
																			 clipName)));
		_isAnimating = false;
	}
	
	protected virtual void ItemUseHandler(object sender, ItemUseEventArgs e) {
		
	}
	
	public virtual bool ValidateItemUse(){
		return true;
	}
	
}
