/*
 * Rewrites the move mode in move events from both the main and the ghost move controllers when a
 * mover ends on this tile. It ignores the event once triggered under OnceOnly, while this object
 * is itself moving, or when this object is on the PressurePlate layer and a collider named
 * "Pushable Box" lies on a short vertical ray through it. Otherwise it checks horizontal distance,
 * incoming mode and sender tag, then writes MoveMode into the event args. Undo restores only the
 * OnceOnly flag.
 */
using UnityEngine;

public class OnMoveToThisTile_SetMoveMode : MonoBehaviour, IUndoable
{
	public string[] ValidTags;
	public MovementMode[] ValidIncomingMoveModes;
	public MovementMode MoveMode;

	public bool OnceOnly;
	protected bool AlreadyTriggered;
	public bool IsMovingObject;
	
	KaiaSimpleMoveController Controller;
	
	/// <summary>
	/// Start runs after the first OnEnable, so events that arrive before it see a null Controller
	/// and skip the moving check.
	/// </summary>
	void Start()
	{
		if (IsMovingObject)
		{
			Controller = GetComponent<KaiaSimpleMoveController>();
		}
	}
	
	void OnEnable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent += HandleKaiaSimpleMoveControllerSimpleMoveEvent;
		GhostSimpleMoveController.SimpleMoveEvent += HandleKaiaSimpleMoveControllerSimpleMoveEvent;
		UndoManager.RegisterUndoObject(this);
	}
	
	void OnDisable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent -= HandleKaiaSimpleMoveControllerSimpleMoveEvent;
		GhostSimpleMoveController.SimpleMoveEvent -= HandleKaiaSimpleMoveControllerSimpleMoveEvent;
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
		
		if (IsMovingObject && Controller != null && Controller.isMoving)
		{
			return;
		}  
		
		if (this.gameObject.layer == LayerMask.NameToLayer("PressurePlate"))
		{
			// The ray starts one unit below the tile and runs two units up, so it reaches
			// colliders about one unit above or below the tile's position.
			Ray ray = new Ray(transform.position + Vector3.down, Vector3.up);
			RaycastHit[] hits = Physics.RaycastAll(ray, 2f);
			
			foreach (RaycastHit vHit in hits)
			{
				// A box on the plate blocks the mode change completely.
				if (vHit.collider.name == "Pushable Box")	return;
			}		
		}
		
        Vector3 eventKaiaPosition = e.End;
        eventKaiaPosition.y = this.transform.position.y;	// Eliminate vertical as a factor for after move checking
        if ((eventKaiaPosition - transform.position).sqrMagnitude < 0.25f)
        {			
			// The incoming mode must be in ValidIncomingMoveModes. This check runs before the
			// sender is cast.
			if (!IsValidMoveMode(e.MoveMode))	return;
			
			if (this.name == "Ice Test Tile")
			{
				Debug.Log("Valid move!");
			}
			
			// The cast is to MonoBehaviour because events from both controller types arrive here.
			MonoBehaviour kaiaObject = sender as MonoBehaviour;
			
			if (!IsValidTag(kaiaObject.tag))
			{
				return;
			}
			
			AlreadyTriggered = true;
			
			// Assigning into the event args is how the new mode reaches the mover.
			e.MoveMode = MoveMode;
		}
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
	
	private bool IsValidMoveMode(MovementMode moveMode)
	{
		for (int i = 0; i < ValidIncomingMoveModes.Length; i++)
		{
			if (ValidIncomingMoveModes[i] == moveMode) return true;
		}
		return false;
	}
	
	public System.Action OnSaveUndoSnapshot()
	{
		bool savedState = AlreadyTriggered;
		
		return () =>
		{
			if (OnceOnly && AlreadyTriggered)
			{
				AlreadyTriggered = savedState;
			}
		};
	}
}
