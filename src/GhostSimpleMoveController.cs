/*
 * Queues movement requests for the ghost and executes them one at a time through a coroutine
 * started in OnEnable, pausing while allowMove is false. Each move is offered to MoveTestEvent
 * listeners, which may reject it or rewrite its end and mode, then announced on SimpleMoveEvent,
 * animated by SimpleMover.DoMove and closed with PostMoveEvent. Moves reported by
 * KaiaSimpleMoveController for the object tagged "Ghost Kaia" are turned into walk requests, and
 * the trigger handler decides when touching the player resumes the path or destroys the ghost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostSimpleMoveController : MonoBehaviour, IUndoable 
{
	public static event System.EventHandler<KaiaMoveTestEventArgs> MoveTestEvent;
    public static event System.EventHandler<KaiaSimpleMoveEventArgs> SimpleMoveEvent;
    public static event System.EventHandler<KaiaPostSimpleMoveEventArgs> PostMoveEvent;
	//These are used to determate, if GhostKaia has any movement to perform
	public Queue<KaiaSimpleMoveRequest> PendingMoveQueue = new Queue<KaiaSimpleMoveRequest>();
	/// <summary>
	/// Set only after a dequeued move's coroutine has finished, including moves that CanMove
	/// rejected.
	/// </summary>
	public KaiaSimpleMoveRequest LastMove;
    public KaiaSimpleMover SimpleMover;
	
	/// <summary>
	/// Base from which KaiaPostMoveEvent measures the next follow move, so consecutive deltas chain
	/// without drift: lastPushedPos (0,0,0) and e.Start (1,0,0) queue a delta of (1,0,0).
	/// </summary>
	private Vector3 lastPushedPos;
	/// <summary>
	/// While false, the executor leaves the queue untouched and waits one frame at a time.
	/// </summary>
	public bool allowMove = true;
	//Some logic for ghostkaia movement, if player moves too far away -> wait
	public OptimumPath pathScript;
	public string pathType;
	public bool lastPath = false;
	/// <summary>
	/// Largest rotation difference in degrees between ghost and player at which contact resumes the
	/// path.
	/// </summary>
	public float distance = 89f;
	public bool hasUndoed = false;
		
	void Start () {
		lastPushedPos = transform.position;
	}
	
	/// <summary>
	/// The queue is cleared before the executor starts, and OnDisable stops all coroutines, so each
	/// enable begins with an empty queue and a single executor.
	/// </summary>
	void OnEnable() {
		KaiaSimpleMoveController.PostMoveEvent += KaiaPostMoveEvent;
		PostMoveEvent += OnPostMove;
        UndoManager.RegisterUndoObject(this);
        PendingMoveQueue.Clear();
        StartCoroutine(CoroutineExecuteMoves());
	}

	void OnDisable() {
		KaiaSimpleMoveController.PostMoveEvent -= KaiaPostMoveEvent;
		PostMoveEvent -= OnPostMove;
		StopAllCoroutines();
        UndoManager.UnregisterUndoObject(this);
        PendingMoveQueue.Clear();
	}

    void Reset()
    {
        SimpleMover = GetComponentInChildren<KaiaSimpleMover>();
    }

    public void PushMove(KaiaSimpleMoveRequest move)
    {
        PendingMoveQueue.Enqueue(move);
    }

	/// <summary>
	/// With no MoveTestEvent subscribers both flags and the request stay as passed. Otherwise the
	/// request is changed in place: its delta becomes the tested end minus the current position, so
	/// a listener that moves End also changes the move.
	/// </summary>
	public void CanMove(KaiaSimpleMoveRequest move, ref bool rejectMove, ref bool isFalling) 
	{

        if (MoveTestEvent != null)
        {
            KaiaMoveTestEventArgs MoveTestArgs = new KaiaMoveTestEventArgs(this.transform.position, this.transform.position + move.DeltaMove, move.MoveMode, System.String.Empty);
            MoveTestEvent(this, MoveTestArgs);

            rejectMove = MoveTestArgs.RejectMove;
            isFalling = MoveTestArgs.IsFalling;
            move.DeltaMove = MoveTestArgs.End - this.transform.position;
            move.MoveMode = MoveTestArgs.MoveMode;
        }
	}
	
	protected IEnumerator CoroutineExecuteMoves () {
        // This wait is needed so that any actions up the stack that 
        // called PushMove will be given a frame to evaluate for this frame
        // Basically something has to fail on the tick where it should fail, not the next
        yield return new WaitForFixedUpdate();

        while (enabled && gameObject.active)
        {
            while (PendingMoveQueue.Count > 0)
            {
                if (allowMove == false) {
                    Debug.Log("Waiting!");
                    yield return null;
                } else {
                    KaiaSimpleMoveRequest pendingMove = PendingMoveQueue.Dequeue();
                    // Yielding on the nested coroutine keeps moves strictly sequential; the next
                    // one is dequeued only after DoMove completes.
                    yield return StartCoroutine(CoroutineDoSimpleMove(pendingMove));
                    LastMove = pendingMove;
                }
            }
            yield return new WaitForFixedUpdate();
        }
	}

    protected IEnumerator CoroutineDoSimpleMove(KaiaSimpleMoveRequest move)
    {
        bool rejectMove = false;
        bool isFalling = false;
        CanMove(move, ref rejectMove, ref isFalling);
        if (rejectMove)
        {
            yield break;
        }

        Vector3 oldPosition = transform.position;
        Vector3 newPosition = oldPosition + move.DeltaMove;
        KaiaSimpleMoveEventArgs simpleMoveArgs = new KaiaSimpleMoveEventArgs(oldPosition, newPosition, move.MoveMode, move.CustomAnim);
        if (SimpleMoveEvent != null)
        {
            SimpleMoveEvent(this, simpleMoveArgs);
        }
        yield return StartCoroutine(SimpleMover.DoMove(simpleMoveArgs));
        if (PostMoveEvent != null)
        {
            PostMoveEvent(this, new KaiaPostSimpleMoveEventArgs(simpleMoveArgs));
        }
    }

	private void KaiaPostMoveEvent(object sender, KaiaPostSimpleMoveEventArgs e) {
		// Reacts only to posts sent by controllers tagged as the ghost.
		if ((sender as KaiaSimpleMoveController).tag != "Ghost Kaia") return;

		if (transform.position != e.Start) {
			this.PushMove(new KaiaSimpleMoveRequest(e.Start - lastPushedPos, MovementMode.Walk, string.Empty));
			lastPushedPos = e.Start;
		}

	}

	private void OnPostMove (object sender, KaiaPostSimpleMoveEventArgs e) {	
	}
	
	void OnTriggerEnter (Collider other) {
		// Once lastPath has been set by an exit, or by a collectable on animal paths, the next
		// player contact destroys the ghost.
		if (other.gameObject.tag == "Player" && lastPath == true){
			Destroy(this.gameObject);
			pathScript.enabled = false;
		}
		// Resuming needs a path part-way through, not already moving and not a tutorial path;
		// facing must be within distance degrees of the player unless an undo just happened.
		// Pending ghost moves are cleared so the path coroutine takes over.
		if (other.gameObject.tag == "Player" && pathScript.currentMove != 0 && pathScript.isMoving == false && pathType != "_Tutorial") {
			if (Quaternion.Angle(this.transform.rotation, other.transform.rotation) < distance || hasUndoed) {
				pathScript.isMoving = true;
				pathScript.resumeMove = true;
				PendingMoveQueue.Clear();
				pathScript.StartCoroutine("ExecuteMoves");
				Debug.LogWarning("execute");
				hasUndoed = false;
			}
		}
		else if (other.gameObject.tag == "Exit"){
			lastPath = true;
		}
		else if (other.gameObject.tag == "Collectable" && pathType == "_Animal") {
				lastPath = true;
		}
	} 
	
	public void DogHasBeenCollected() {
		if (pathType == "_Animal") {
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// The returned action runs on undo and sets hasUndoed, which skips the facing check on the
	/// next resume.
	/// </summary>
	public System.Action OnSaveUndoSnapshot() {
		return () =>  {
			hasUndoed = true;
		};
	}
}
