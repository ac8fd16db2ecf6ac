/*
 * Listens to every simple move event from the move controller and reacts when a move ends within
 * half a unit of this tile horizontally and the game manager reports no animal collected yet. It
 * first broadcasts a toggle through its own hierarchy; then, for senders with an accepted tag, it
 * turns the cage root toward the mover, plays the clip and schedules SpawnEffect after
 * EffectDelay. SpawnEffect creates the effect, hides the cage and schedules its removal after
 * Lifetime. Undo snapshots keep the trigger flag and the effect object current at snapshot time.
 */
using UnityEngine;

public class OnMoveToThisTile_RescueDog : MonoBehaviour, IUndoable
{
	public string[] ValidTags;
	public GameObject CageRoot;
	public GameObject Cage;
	public Animation AnimComponent;
	public string ClipName;
	public float EffectDelay;
	public Transform EffectPos;
	public GameObject Effect;
	private GameObject _effect;
	public float Lifetime = 2f;

	public bool OnceOnly;
	protected bool AlreadyTriggered;
	
	void OnEnable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent += HandleKaiaSimpleMoveControllerSimpleMoveEvent;
		UndoManager.RegisterUndoObject(this);
	}
	
	void OnDisable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent -= HandleKaiaSimpleMoveControllerSimpleMoveEvent;
		UndoManager.UnregisterUndoObject(this);
	}
	
	void HandleKaiaSimpleMoveControllerSimpleMoveEvent (object sender, KaiaSimpleMoveEventArgs e)
	{
		if (OnceOnly && AlreadyTriggered)
        {
            return;
        }
		
		// Mildly optimizeable by rejecting non-kaia objects
		// before you do SqrMagnitude computation
		// (not guaranteed to be kaia)

        // Check that Kaia is on this tile
        Vector3 eventKaiaPosition = e.End;
        eventKaiaPosition.y = this.transform.position.y;	// Eliminate vertical as a factor for after move checking
        // sqrMagnitude under 0.25 means a horizontal distance under 0.5: an end point 0.4 away
        // gives 0.16 and passes, while 0.6 away gives 0.36 and fails.
        if ((eventKaiaPosition - transform.position).sqrMagnitude < 0.25f && !GameManager.Instance.gotAnimal)
        {
            // This broadcast comes before the tag check, so a sender that is then rejected still
            // toggles state.
            gameObject.BroadcastMessage("OnToggleState", SendMessageOptions.DontRequireReceiver);
			
			KaiaSimpleMoveController kaiaObject = sender as KaiaSimpleMoveController;
			
			if (!IsValidTag(kaiaObject.tag))
			{
				return;
			}
			
			CageRoot.transform.LookAt(kaiaObject.transform.position);
			// The flag is set only after the tag passes, so with OnceOnly the first accepted
			// arrival locks out later ones.
			AlreadyTriggered = true;
			AnimComponent.Play(ClipName);
			Invoke("SpawnEffect", EffectDelay);
        }
	}
	
	void SpawnEffect()
	{
		// No offset necessary at this point
		_effect = Instantiate(Effect, EffectPos.position, Quaternion.identity) as GameObject;
		Invoke("DestroyEffect", Lifetime);
		Cage.active = false;
	}
	
	void DestroyEffect()
	{
		Destroy(_effect);
	}
	
	private bool IsValidTag(string inTag)
	{
		foreach (string vTag in ValidTags)
		{
			if (vTag == inTag)
				return true;
		}
		
		return false;
	}
	
	public System.Action OnSaveUndoSnapshot()
	{
		bool savedState = AlreadyTriggered;
        GameObject effect = _effect;
		
		return () =>
		{
			// Cancelling the pending spawn keeps an effect from appearing after the state is
			// rolled back.
			CancelInvoke("SpawnEffect");
			Destroy(effect);
			
			// The flag goes back to its saved value only when OnceOnly is set and the flag is now
			// true.
			if (OnceOnly && AlreadyTriggered)
			{
				AlreadyTriggered = savedState;
			}
		};
	}
}
