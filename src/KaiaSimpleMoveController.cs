/*
 * Queues move requests and runs them one at a time in a coroutine. Each request goes through the
 * static MoveTestEvent, whose handlers may reject it, change its end point or mode, or mark it as
 * falling. An accepted move is announced by SimpleMoveEvent, carried out by the SimpleMover's
 * DoMove coroutine, and then either reported by PostMoveEvent or, when falling, answered with a
 * level reload or an undo. The pending moves are a stack, so the most recently pushed request runs
 * first. isMoving is raised by the first push and cleared when the stack drains. firstMove marks
 * the first move of each run. Undo snapshots restore the transform only when taken while idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class KaiaSimpleMoveRequest
{
	/// <summary>
	/// Offset relative to the current position, not an absolute target. CanMove rewrites it from
	/// the end point that the handlers settle on.
	/// </summary>
	public Vector3			DeltaMove;
	public MovementMode		MoveMode;
	public string			CustomAnim;

	public KaiaSimpleMoveRequest( Vector3 deltaMove, MovementMode moveMode = MovementMode.Walk, string customAnim = "" )
	{
		DeltaMove = deltaMove;
		MoveMode = moveMode;
		CustomAnim = customAnim;
	}
}

/// <summary>
/// Event used to allow handlers an opportunity to reject an input 
/// move request.
/// 
/// For example, to reject using a RayTrace, you could implement 
/// the following event handler:
/// 
///		void HandleMoveTestEvent(object sender, KaiaMoveTestEventArgs args)
///		{
///			// Check to see if sender is the Kaia controller you wish to perform this test for.
/// 
///			RaycastHit hitInfo;
///			RaycastHit_Test(args.Start, args.End, out hitInfo);
/// 
///			if ( hitInfo.collider == mNoMoveThroughThisTeleporter.collider ||
///				hitInfo.collider == mNoMoveThroughThisOtherTeleporter.collider)
///			{
///				args.RejectMove = true;
///			}
///		}
/// 
/// Set args.RejectMove so that handlers further down the chain
/// will see this argument and can act accordingly.
/// </summary>
public class KaiaMoveTestEventArgs : EventArgs
{
	public Vector3				Start;
	public Vector3				End;
	public MovementMode			MoveMode;
	public string				CustomAnim;
	/// <summary>
	/// The shown handlers return early when this is already true. One handler's rejection therefore
	/// stands, unless a handler that does not check it runs later.
	/// </summary>
	public bool					RejectMove;
	/// <summary>
	/// Set by the ray-trace handler. The controller then runs the move as Fall or FallIce and,
	/// instead of posting PostMoveEvent, reloads the level or undoes.
	/// </summary>
	public bool					IsFalling;

	public KaiaMoveTestEventArgs( Vector3 start, Vector3 end, MovementMode moveMode = MovementMode.Walk, string customAnim = "" )
	{
		CustomAnim = customAnim;
		Start = start;
		End = end;
		MoveMode = moveMode;
	}
}

/// <summary>
/// Preview event that is sent prior to sending the move command to the 
/// Kaia move controller.
/// 
/// Useful for calculating the end position for things such as change 
/// of pace zones.
/// </summary>
public class KaiaSimpleMoveEventArgs : EventArgs
{
	public Vector3				Start;
	public Vector3				End;
	public MovementMode			MoveMode;
	public string				CustomAnim;

	public KaiaSimpleMoveEventArgs(Vector3 start, Vector3 end, MovementMode moveMode = MovementMode.Walk, string customAnim = "")
	{
		Start = start;
		End = end;
		MoveMode = moveMode;
		CustomAnim = customAnim;
	}

	public KaiaSimpleMoveEventArgs( KaiaSimpleMoveEventArgs other )
	{
		Start = other.Start;
		End = other.End;
		MoveMode = other.MoveMode;
		CustomAnim = other.CustomAnim;
	}
}

/// <summary>
/// Post event that informs that the move has either happened or was rejected.
/// 
/// Example:
/// 
///		void HandlePostMoveEvent( object sender, KaiaPostSimpleMoveEventArgs args)
///		{
///			if ( args.Start == args.End  || args.MoveRejected )
///			{
///				// ...Play invalid move gain/loss...
///			}
///		}
/// </summary>
public class KaiaPostSimpleMoveEventArgs : KaiaSimpleMoveEventArgs
{
	public KaiaPostSimpleMoveEventArgs( KaiaSimpleMoveEventArgs other ) : base( other ) { }

	/// <summary>
	/// True whenever End equals Start. This covers the rejection path, which posts the old position
	/// as both points, and any accepted move whose offset is zero.
	/// </summary>
	public bool MoveRejected { get { return ( ( End - Start ) == Vector3.zero ); } }
}

public class KaiaSimpleMoveController : MonoBehaviour, IUndoable
{
	public KaiaSimpleMover						SimpleMover;
	public int 								MoveLength = 0;
	/// <summary>
	/// Toggled by InputEnable. While false, the executor keeps waiting a frame without popping, so
	/// queued moves are held rather than dropped.
	/// </summary>
	public bool									allowMove = true;
	public bool 								isMoving = false;

	/// <summary>
	/// The ray-trace handler reads this on a pushable object to compare its last offset with the
	/// player's move direction.
	/// </summary>
	public KaiaSimpleMoveRequest				LastMove;
	public Vector3								LastStartPosition;
	public Stack<KaiaSimpleMoveRequest> 	PendingMoveStack = new Stack<KaiaSimpleMoveRequest>();
	public PlayVO								VOPlayer;
	
	public bool									DebugThis = false;

	/// <summary>
	/// The events are static and shared by every controller. Handlers must compare sender with
	/// their own controller to act on one object only.
	/// </summary>
	public static event EventHandler< KaiaMoveTestEventArgs > 		MoveTestEvent;
	public static event EventHandler< KaiaSimpleMoveEventArgs > 	SimpleMoveEvent;
	public static event EventHandler< KaiaPostSimpleMoveEventArgs > PostMoveEvent;

	private bool 								firstMove = true;

	void OnEnable()
	{
		EventPublisher.PlayerReachedEnd += new EventPublisher.PlayerReachedEndHandler(PlayerReachedEndHandler);
		EventPublisher.LevelEvent += new EventHandler<LevelEventArgs>(LevelEventHandler);
		EventPublisher.InputEnable += new EventPublisher.InputEnableHandler(InputEnableHandler);
		
		// Moves queued while disabled are discarded before a fresh executor coroutine starts.
		// OnDisable stops the previous executor, so only one runs at a time.
		PendingMoveStack.Clear();
		StartCoroutine( CoroutineExecuteMoves() );

		UndoManager.RegisterUndoObject( this );

		VOPlayer = GetComponentInChildren<PlayVO>();
	}

	void OnDisable()
	{
		EventPublisher.PlayerReachedEnd -= new EventPublisher.PlayerReachedEndHandler(PlayerReachedEndHandler);
		EventPublisher.LevelEvent -= new EventHandler<LevelEventArgs>(LevelEventHandler);
		EventPublisher.InputEnable -= new EventPublisher.InputEnableHandler(InputEnableHandler);

		// This stops the executor and any move coroutine this component started, so a move in
		// progress halts where it is.
		StopAllCoroutines();
		PendingMoveStack.Clear();

		UndoManager.UnregisterUndoObject( this );
	}

	void InputEnableHandler(bool inputEnable)
	{
		allowMove = inputEnable;
	}

	/// <summary>
	/// Acts only while the old tutorial is active, on the object with this name. When a non-input,
	/// non-camera level event's id matches the tutorial's current index, pending moves are dropped
	/// and the mover blends to idle.
	/// </summary>
	void LevelEventHandler(object sender, LevelEventArgs e)
	{
		if( Tutorial.oldTutorialActive && gameObject.name == "Kaia Player" )
		{
			if ( e.eventID >= 0 )
			{
				if ( e.eventTrigger != EventTriggerType.OnInput && e.eventTrigger != EventTriggerType.OnCameraSwitch )
				{
					GameObject tutorial = GameObject.Find( "Tutorial" );
					if ( tutorial != null )
					{
						if ( Tutorial.TutorialActive )
						{
							int index = tutorial.GetComponent<Tutorial>().tutorialIndex;
							if ( index == e.eventID )
							{
								isMoving = false;
								PendingMoveStack.Clear();
								( SimpleMover as KaiaSimpleMoveAnimation ).BlendToIdle( true );
							}
						}
					}
				}
			}
		}
	}

	void PlayerReachedEndHandler()
	{
		PendingMoveStack.Clear();
		isMoving = false;
	}

	void Reset()
	{
		SimpleMover = GetComponentInChildren<KaiaSimpleMover>();
	}

	/// <summary>
	/// isMoving is set only on the first push into an empty stack. Any undo snapshot taken after
	/// that returns a no-op restore.
	/// </summary>
	public void PushMove( KaiaSimpleMoveRequest move )
	{
		if ( PendingMoveStack.Count == 0 )
		{
			isMoving = true;
		}

		PendingMoveStack.Push( move );
	}

	/// <summary>
	/// With no MoveTestEvent subscribers, or a null move, neither the flags nor the move change, so
	/// callers must start both flags at false. Otherwise the handlers' final End and MoveMode are
	/// written back into the request. For example, from position (0,0,0) with offset (1,0,0), a
	/// handler that leaves End at (1,0,0) but sets Fall changes only the mode.
	/// </summary>
	public void CanMove( KaiaSimpleMoveRequest move, ref bool rejectMove, ref bool isFalling )
	{
		if ( MoveTestEvent != null )
		{
			if ( move != null )
			{
				KaiaMoveTestEventArgs args = new KaiaMoveTestEventArgs( transform.position, transform.position + move.DeltaMove, move.MoveMode, move.CustomAnim );
				MoveTestEvent( this, args );
				rejectMove = args.RejectMove;
				isFalling = args.IsFalling;

				move.DeltaMove = ( args.End - transform.position );
				move.MoveMode = args.MoveMode;
			}
		}
	}

	protected IEnumerator CoroutineExecuteMoves()
	{
		// Waits one fixed update before reading the stack.
		yield return new WaitForFixedUpdate();

		// The outer loop idles one fixed update at a time between batches of moves.
		while ( enabled && gameObject.active )
		{
			while ( PendingMoveStack.Count > 0 )
			{
				if ( !allowMove )
				{
					yield return null;
				}
				else
				{
					KaiaSimpleMoveRequest pendingMove = PendingMoveStack.Pop();
					LastStartPosition = transform.position;
					LastMove = pendingMove;

					// Waiting on the move coroutine keeps moves strictly sequential. The next pop
					// happens only after the mover finishes.
					yield return StartCoroutine( CoroutineDoSimpleMove( pendingMove ) );
				}

				// The run ends once the stack is empty, which resets firstMove for the next run's
				// first-move handling.
				if ( PendingMoveStack.Count == 0 )
				{
					isMoving = false;
					firstMove = true;
				}

				if( PendingMoveStack.Count == 0 && tag == "Player" && SimpleMover != null )
				{
					( SimpleMover as KaiaSimpleMoveAnimation ).BlendToIdle( true );
				}
			}

			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Runs one request: test it through CanMove, handle a rejection, or build the move arguments,
	/// notify SimpleMoveEvent, wait for the mover, then post or resolve a fall.
	/// </summary>
	protected IEnumerator CoroutineDoSimpleMove( KaiaSimpleMoveRequest move )
	{
		// hack - needed to stop idle cycles
		EventPublisher.OnPlayerMove();
		
		bool rejectMove = false;
		bool isFalling = false;

		bool isHoldingTorch = Torch.IsHoldingTorch;

		CanMove( move, ref rejectMove, ref isFalling );
		if ( DebugThis )
		{
			Debug.Log("Reject move? "+rejectMove);
		}

		// Only rejected Fall or Run moves on an object with KaiaDrawPathInput get a response. Any
		// other rejected move just ends without notification.
		if ( rejectMove )
		{
			if ( move.MoveMode == MovementMode.Fall || move.MoveMode == MovementMode.Run )
			{
				Debug.Log("cant move"+PendingMoveStack.Count);
				KaiaDrawPathInput drawScript = gameObject.GetComponent<KaiaDrawPathInput>();
				if(drawScript != null)
				{
					// The whole remaining path is dropped. RejectedMove receives the world
					// position the move would have reached.
					PendingMoveStack.Clear();
					Vector3 oldPosition = transform.position;
					Vector3 newPosition = oldPosition + move.DeltaMove;
					gameObject.SendMessage("RejectedMove", newPosition, SendMessageOptions.DontRequireReceiver);

					// A rejection on the first move of a run also takes back the path count,
					// raises an OnKaiaStop level event and removes the first undo list. firstMove
					// stays true in that case.
					if ( firstMove )
					{
						GameManager.Instance.playerPaths--;
						EventPublisher.OnLevelEvent(gameObject, EventTriggerType.OnKaiaStop, 4);
						UndoManager.UndoLists.RemoveFirst ();
						if ( PostMoveEvent != null)
						{
							// Start and End are equal, so the posted args report MoveRejected as
							// true.
							PostMoveEvent( this, new KaiaPostSimpleMoveEventArgs( new KaiaSimpleMoveEventArgs( oldPosition, oldPosition, MovementMode.Stop, move.CustomAnim ) ) );
						}
					}
					else
					{
						if ( PostMoveEvent != null)
						{
							PostMoveEvent( this, new KaiaPostSimpleMoveEventArgs( new KaiaSimpleMoveEventArgs( oldPosition, oldPosition, MovementMode.Stop, move.CustomAnim ) ) );
						}
					}
				}
			}
		}
		else if ( move != null )
		{
			Vector3 oldPosition = transform.position;
			Vector3 newPosition = oldPosition + move.DeltaMove;
			if(tag == "Box")
			{
				if(move.MoveMode != MovementMode.Ice && move.MoveMode != MovementMode.Wind )
				{
					// The integer Random.Range excludes its upper bound, so clips 0, 1 or 2 play
					// for normal moves and clip 3 for Ice or Wind.
					SendMessage("PlayAudioClip", UnityEngine.Random.Range(0,3), SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					SendMessage("PlayAudioClip", 3, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			KaiaSimpleMoveEventArgs simpleMoveArgs;
			
			// A falling move keeps its computed end point but replaces the mode with FallIce when
			// it was Ice, and with Fall otherwise.
			if ( isFalling )
			{
				if(move.MoveMode == MovementMode.Ice)
				{
					simpleMoveArgs = new KaiaSimpleMoveEventArgs( oldPosition, newPosition, MovementMode.FallIce, move.CustomAnim );
					if(VOPlayer)
					{
						VOPlayer.randomize = false;
						VOPlayer.AllowOverride();
						VOPlayer.PlayVOClip(5.0f);
					}
				}
				else
				{
					simpleMoveArgs = new KaiaSimpleMoveEventArgs( oldPosition, newPosition, MovementMode.Fall, move.CustomAnim );
				}
				if ( GameManager.Instance.levelType == LevelType.Bonus )
				{
					Camera.main.GetComponent<CameraFade>().FadeOut();
				}
				AchievementManager.SetAchievementAdditive("KQ.Pitfall_Champ");
			}
			else
			{
				simpleMoveArgs = new KaiaSimpleMoveEventArgs( oldPosition, newPosition, move.MoveMode, move.CustomAnim );
			}
			
			if ( SimpleMoveEvent != null )
			{
				// Handlers get the same object that is later passed to DoMove, so changes they
				// make to End or MoveMode alter the move itself.
				SimpleMoveEvent( this, simpleMoveArgs );
			}

			if(firstMove)
			{
				if(VOPlayer != null)
				{
				// Random.Range(0, 5) yields 0 to 4, so only 4 passes and the clip plays one time
				// in five.
				if(GameManager.Instance.gotAnimal && UnityEngine.Random.Range(0, 5) > 3)
				{
					VOPlayer.PlayVOClip(11.0f);
				}
				
				if ( simpleMoveArgs.MoveMode == MovementMode.Ice )
				{
					VOPlayer.SetVOVolume(0.5f);
					// The integer range yields clip 12 or 13.
					VOPlayer.PlayVOClip( UnityEngine.Random.Range( 12, 14 ) );
				}
				}
				firstMove = false;
			}

			yield return StartCoroutine( SimpleMover.DoMove( simpleMoveArgs ) );

			// The fall outcome runs only while PostMoveEvent has subscribers, and a fall never
			// posts the event.
			if ( PostMoveEvent != null )
			{
				if(isFalling)
				{
					if ( GameManager.Instance.levelType == LevelType.Bonus )
					{
						// Each fall on a bonus level costs a retry. From 0 the count drops to -1,
						// so the previous level loads and the count resets to 3. From 2 it drops
						// to 1 and the current level reloads.
						GameManager.bonusLevelRetries--;
						if ( GameManager.bonusLevelRetries < 0 )
						{
							KQSceneManager.LoadScene( KQSceneManager.LastLoadedLevelID );
							GameManager.bonusLevelRetries = 3;
						}
						else
						{
							KQSceneManager.LoadScene( KQSceneManager.LoadedLevelID );
						}
					}
					else if (gameObject.tag == "Player")
					{
						// Outside bonus levels, a falling player undoes the last step and
						// announces the undo.
						UndoManager.Undo();
						EventPublisher.OnLevelEvent(this, EventTriggerType.OnUndo, 4);
					}
				}
				else
				{
					PostMoveEvent( this, new KaiaPostSimpleMoveEventArgs( simpleMoveArgs ) );
				}
			}
		}
	}

	/// <summary>
	/// Captures the local transform at snapshot time. A restore is produced only when idle. A
	/// snapshot taken while moving returns a delegate that does nothing.
	/// </summary>
	public System.Action OnSaveUndoSnapshot()
	{
		Vector3 savedPosition = transform.localPosition;
		Quaternion savedRotation = transform.localRotation;

		if ( !isMoving )
		{
			return delegate
			{
				bool wasEnabled = enabled;
				// Disabling runs OnDisable, which stops the coroutines, clears the queue and
				// unregisters from undo. Restoring the previous enabled state re-runs OnEnable
				// when it was on, which restarts a fresh executor.
				enabled = false;
				isMoving = false;
				transform.localPosition = savedPosition;
				transform.localRotation = savedRotation;
				PendingMoveStack.Clear();
				if( tag == "Player" )
				{
					( SimpleMover as KaiaSimpleMoveAnimation ).BlendToIdle( true );
				}
				enabled = wasEnabled;
			};
		}

		return delegate { };
	}
}
