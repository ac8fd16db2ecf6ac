/*
 * Makes the dog trail the player one step behind by queueing a Walk move to the start of each
 * finished player move. Those queued moves run one at a time in a coroutine that checks each move,
 * raises events and waits for SimpleMover.DoMove. After each of its own moves the dog checks for
 * ground below and teleports onto the player if there is none. Undo snapshots restore its
 * transform, and the enable toggle clears the queue and restarts the coroutine.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DogFollowerSimpleMoveController : MonoBehaviour, IUndoable {
	public KaiaSimpleMover SimpleMover;
	public KaiaSimpleMoveRequest LastMove;

	public static event EventHandler<KaiaMoveTestEventArgs> MoveTestEvent;
	public static event EventHandler<KaiaSimpleMoveEventArgs> SimpleMoveEvent;
	public static event EventHandler<KaiaPostSimpleMoveEventArgs> PostMoveEvent;

	/// <summary>
	/// Where the most recently queued move will end, not where the dog is now, so each new delta
	/// chains from the previous target.
	/// </summary>
	private Vector3 lastPushedPos;
	public Queue<KaiaSimpleMoveRequest> PendingMoveQueue =
			new Queue<KaiaSimpleMoveRequest>();
	public bool allowMove = true;

	#region Private/Protected
	void Start(){
		lastPushedPos = transform.position;
	}
	#endregion

	#region Event Handling
	void OnEnable (){
		KaiaSimpleMoveController.PostMoveEvent += KaiaPostMoveEvent;
		PostMoveEvent += OnPostMove;
		PendingMoveQueue.Clear();
		StartCoroutine(CoroutineExecuteMoves());

		// Register for player reached the end.
		EventPublisher.PlayerReachedEnd += PlayVictory;

		UndoManager.RegisterUndoObject(this);
	}

	void OnDisable(){
		KaiaSimpleMoveController.PostMoveEvent -= KaiaPostMoveEvent;
		PostMoveEvent -= OnPostMove;
		StopAllCoroutines();
		PendingMoveQueue.Clear();
		EventPublisher.PlayerReachedEnd -= PlayVictory;
		UndoManager.UnregisterUndoObject(this);
	}
	#endregion
	
	void Reset(){
		SimpleMover = GetComponentInChildren<KaiaSimpleMover>();
	}

	public void PushMove(KaiaSimpleMoveRequest move) {
		PendingMoveQueue.Enqueue(move);
	}

	public void CanMove(KaiaSimpleMoveRequest move, ref bool rejectMove, ref bool isFalling) 
	{
		// With no listeners the flags stay as the caller set them and the move is left unchanged.
		// Listeners may reject it, mark it falling, or rewrite its end and mode, which are copied
		// back into the request.
		if(MoveTestEvent != null) {
			KaiaMoveTestEventArgs args = 
					new KaiaMoveTestEventArgs(
							transform.position, 
							transform.position + move.DeltaMove, 
							move.MoveMode);
			MoveTestEvent(this, args);
			rejectMove = args.RejectMove;
			isFalling = args.IsFalling;
			move.DeltaMove = args.End - transform.position;
			move.MoveMode = args.MoveMode;
		}
	}

	protected IEnumerator CoroutineExecuteMoves () {
		yield return new WaitForFixedUpdate();
		while(enabled && gameObject.active) {
			// Execute all pending moves
			while (PendingMoveQueue.Count > 0) {
				// While allowMove is false the queue is kept intact and checked again each frame.
				if(!allowMove){
					Debug.Log("Waiting!");
					yield return null;
				}
				else {
					KaiaSimpleMoveRequest pendingMove = PendingMoveQueue.Dequeue();
					// Each move finishes before the next is dequeued. LastMove is set even when
					// the move was rejected.
					yield return StartCoroutine(CoroutineDoSimpleMove(pendingMove));
					// We have just moved, record this move.
					LastMove = pendingMove;
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}
	
	protected IEnumerator CoroutineDoSimpleMove (KaiaSimpleMoveRequest move) {
		bool rejectMove = false;
		bool isFalling = false;
		CanMove(move, ref rejectMove, ref isFalling);
		if(rejectMove) {
			yield break;
		}
		Vector3 oldPosition = transform.position;
		Vector3 newPosition = oldPosition + move.DeltaMove;
		KaiaSimpleMoveEventArgs simpleMoveArgs = 
				new KaiaSimpleMoveEventArgs(
						oldPosition, 
						newPosition, 
						move.MoveMode, 
						move.CustomAnim);
		
		if(SimpleMoveEvent != null) {
			SimpleMoveEvent(this, simpleMoveArgs);
		}
		
		// SimpleMoveEvent fires before the animation and PostMoveEvent only after DoMove
		// completes.
		yield return StartCoroutine(SimpleMover.DoMove(simpleMoveArgs));
		
		if(PostMoveEvent != null) {
			PostMoveEvent(this, new KaiaPostSimpleMoveEventArgs(simpleMoveArgs));
		}
	}

	public System.Action OnSaveUndoSnapshot(){
		Vector3 savedPosition = transform.localPosition;
		Quaternion savedRotation = transform.localRotation;
		return delegate {
			bool isEnabled = enabled;
			// Switching enabled off and back on runs OnDisable and OnEnable, which clear the queue
			// and restart the move coroutine on the restored transform. This happens only if it
			// was enabled before.
			enabled = false;
			transform.localPosition = savedPosition;
			transform.localRotation = savedRotation;
			enabled = isEnabled;
			lastPushedPos = transform.position;
		};
	}

	void KaiaPostMoveEvent(object sender, KaiaPostSimpleMoveEventArgs e){
		if ((sender as KaiaSimpleMoveController).tag != "Player"){ return; }
		
		// A move that starts where the dog already stands queues nothing. Otherwise the step runs
		// from lastPushedPos to the player's old cell.
		if (transform.position != e.Start){// The dog is behind the controller.
			PushMove(new KaiaSimpleMoveRequest(e.Start - lastPushedPos, MovementMode.Walk)); // use e.start to trail behind.
			lastPushedPos = e.Start;
		}
	}

	void OnPostMove(object sender, KaiaPostSimpleMoveEventArgs e){
		// Wind and MovementTile colliders are ignored, so only real ground half a unit above to
		// one unit below counts. With nothing hit, the dog resets to the player.
		int layerMask = ~((1 << LayerMask.NameToLayer("Wind")) + (1 << LayerMask.NameToLayer("MovementTile")));
		
		RaycastHit hit;
		if (!Physics.Linecast(
				transform.position + (Vector3.up/2), 
				transform.position + Vector3.down,
				out hit,
				layerMask)){
			ResetLocation();
		}
	}
	
	public void ResetLocation(){
		// Clear the queue and have the dog jump (or appear) on the player.
		PendingMoveQueue.Clear();
		transform.position = GameObject.FindGameObjectWithTag("Player").transform.position;
		lastPushedPos = transform.position;
		// Stopping all coroutines also cancels any move in progress before the loop is restarted.
		StopAllCoroutines();
		StartCoroutine(CoroutineExecuteMoves());
	}

	public void PlayVictory(){
		Debug.Log("PlayVictory!");
		// A zero delta with the Victory custom anim runs after any moves already queued.
		PushMove(new KaiaSimpleMoveRequest(Vector3.zero, MovementMode.Custom, "Victory"));
	}
}
