/*
 * When a mover ends on this switch tile, sets its move mode to clockwise or counter-clockwise by
 * which side of the switch's right axis it moves toward. After AnimPlayDelay, it plays the
 * matching clip, rotates paired mirrors by ±90 degrees over the clip length and notifies
 * "Light"-tagged objects. When the clip ends, the root snaps 90 degrees about its local Y axis and
 * idles. A test handler vetoes moves onto the tile that run nearly against its forward axis. Undo
 * cancels pending calls, stops animation and restores rotations.
 */
using UnityEngine;

public class OnTriggerEnter_TurnSwitch : MonoBehaviour, IUndoable
{
	public Transform RootObject;		// object to rotate
	
	public AnimationClip CWAnimation;
	public AnimationClip CCWAnimation;
	public AnimationClip IdleAnimation;
	public Animation 	AnimComponent;
	
	public GameObject handle;
	
	public string[] ValidTags;
	public MovementMode[] ValidIncomingMoveModes;
	public MovementMode ClockWiseMoveMode;		// desired result move mode
	public MovementMode CCWMoveMode;			// desired result move mode
	public float AnimPlayDelay;					// time delay before anim plays
	
	void OnEnable()
	{
		UndoManager.RegisterUndoObject(this);
		KaiaSimpleMoveController.SimpleMoveEvent += HandleKaiaSimpleMoveControllerSimpleMoveEvent;
		KaiaSimpleMoveController.MoveTestEvent 	+= HandleMoveTestEvent;
		// This overwrites any inspector value with the Animation on RootObject's first child, so
		// that child must exist and carry one.
		AnimComponent = RootObject.transform.GetChild(0).GetComponent<Animation>();
	}
	
	void OnDisable()
	{
		UndoManager.UnregisterUndoObject(this);
		KaiaSimpleMoveController.SimpleMoveEvent -= HandleKaiaSimpleMoveControllerSimpleMoveEvent;
		KaiaSimpleMoveController.MoveTestEvent 	-= HandleMoveTestEvent;
	}
	
	void HandleKaiaSimpleMoveControllerSimpleMoveEvent (object sender, KaiaSimpleMoveEventArgs e)
	{
		// Mildly optimizeable by rejecting non-kaia objects
		// before you do SqrMagnitude computation
		// (not guaranteed to be kaia)

        // Check that Kaia is on this tile
        Vector3 eventKaiaPosition = e.End;
        eventKaiaPosition.y = this.transform.position.y;	// Eliminate vertical as a factor for after move checking
        if ((eventKaiaPosition - transform.position).sqrMagnitude < 0.25f)
        {
			if (!IsValidMoveMode(e.MoveMode))
			{
				return;
			}
			
			KaiaSimpleMoveController kaiaObject = sender as KaiaSimpleMoveController;
			
			
			
			if (!IsValidTag(kaiaObject.tag))
			{
				return;
			}
			
			Vector3 moveDirection = e.End - e.Start;
			moveDirection.Normalize();
			
			 // Moving exactly along -right gives -1 and picks CCW. Moving along forward gives 0,
			 // which picks clockwise, since only strictly negative values choose CCW.
			 if (Vector3.Dot(moveDirection, transform.right) < 0f)
			{
				e.MoveMode = CCWMoveMode;
				Invoke ("PlayCCWAnims", AnimPlayDelay);
			}
			else
			{
				e.MoveMode = ClockWiseMoveMode;
				Invoke ("PlayCWAnims", AnimPlayDelay);
			}
        }
	}
	
	void HandleMoveTestEvent (object sender, KaiaMoveTestEventArgs args)
	{
		// Mildly optimizeable by rejecting non-kaia objects
		// before you do SqrMagnitude computation
		// (not guaranteed to be kaia)

		// Reject if not sent by Kaia
		KaiaSimpleMoveController kaiaObject = sender as KaiaSimpleMoveController;
		// When the cast fails, kaiaObject is null and differs from sender, so only controller
		// senders pass. A move already rejected by another listener is also left alone.
		if (sender != kaiaObject || args.RejectMove) return;
		
        // Check that Kaia is on this tile
        Vector3 eventKaiaPosition = args.End;
        eventKaiaPosition.y = this.transform.position.y;	// Eliminate vertical as a factor for after move checking
        if ((eventKaiaPosition - this.transform.position).sqrMagnitude < 0.25f)
        {
			Vector3 moveDirection = args.End - args.Start;
			moveDirection.Normalize();

			// MoveToTag: dot(moveDir, forward) < -0.9f => invalid 
			args.RejectMove = Vector3.Dot(moveDirection, this.transform.forward) < -0.9f;
		}
	}

	// Abandon hope, all ye who enter here.
	void PlayCWAnims()
	{
		AnimComponent.Play(CWAnimation.name);
		// RootObject must carry a LevelObjectPair; only paired objects that have a RotatingMirror
		// are turned.
		GameObject[] pairedObjects = RootObject.GetComponent<LevelObjectPair>().PairedGameObjectList;
		for (int i=0;i<pairedObjects.Length;i++)
		{
			
			if((pairedObjects[i].GetComponent<RotatingMirror>()))
				pairedObjects[i].GetComponent<RotatingMirror>().Rotate(90,CWAnimation.length);
			
		}				
		// The root's own rotation is applied only when the clip ends, so the clip plays from the
		// old orientation.
		Invoke("RotateSwitchCW", CWAnimation.length);
		GameObject[] lightObjects = GameObject.FindGameObjectsWithTag("Light");
		foreach(GameObject lightObject in lightObjects)
		{
			Debug.Log("Send Light message");
			// Each "Light"-tagged object gets the clip length as the message argument.
			lightObject.SendMessage("LightisMoving",CWAnimation.length,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void RotateSwitchCW()
	{
		Vector3 angles = RootObject.localEulerAngles;
		// Adding 90 to the local Y angle snaps the turn in one step.
		angles.y = angles.y +90;
		AnimComponent.Play(IdleAnimation.name);
		RootObject.localEulerAngles = angles;
	}
	
	void PlayCCWAnims()
	{
		AnimComponent.Play(CCWAnimation.name);
		GameObject[] pairedObjects = RootObject.GetComponent<LevelObjectPair>().PairedGameObjectList;
		for (int i=0;i<pairedObjects.Length;i++)
		{


		if((pairedObjects[i].GetComponent<RotatingMirror>()))
			pairedObjects[i].GetComponent<RotatingMirror>().Rotate(-90,CCWAnimation.length);
		
		}				
		// Like the clockwise path, the final -90 degree snap waits until the clip ends.
		Invoke("RotateSwitchCCW", CCWAnimation.length);
		GameObject[] lightObjects = GameObject.FindGameObjectsWithTag("Light");
		foreach(GameObject lightObject in lightObjects)
		{
			Debug.Log("Send Light message");
			lightObject.SendMessage("LightisMoving",CCWAnimation.length,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void RotateSwitchCCW()
	{
		Vector3 angles = RootObject.localEulerAngles;
		angles.y = angles.y -90;
		AnimComponent.Play(IdleAnimation.name);
		RootObject.localEulerAngles = angles;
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
		Quaternion savedRotation = RootObject.localRotation;
		
		return () =>
		{
			// CancelInvoke with no name drops every pending Invoke on this behaviour, including a
			// delayed clip start or a pending snap, so an undo mid-turn leaves no late rotation.
			CancelInvoke();
			AnimComponent.Stop();
			handle.transform.localRotation = Quaternion.identity;
			// The root gets back the local rotation captured when the snapshot was taken.
			RootObject.localRotation = savedRotation;
			
			Debug.Log (savedRotation);
		};
	}
}
