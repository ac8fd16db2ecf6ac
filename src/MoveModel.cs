/*
 * Moves a piece with a visual slide: DoMove places the object at the destination at once while the
 * child Model glides there from the start, over a time chosen by the movement mode. While enabled,
 * the component is registered with UndoManager, and its undo snapshot snaps Model back onto the
 * object.
 */
using UnityEngine;
using System;
using System.Collections;

public class MoveModel : KaiaSimpleMover, IUndoable {
	
	public GameObject Model;
	public float time = 0.5f;
    public float icetime = 0.4f;
    public float windtime = 0.5f;
	
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; it makes this the
	/// sibling controller's mover.
	/// </summary>
	private void Reset() {
		GetComponent<KaiaSimpleMoveController>().SimpleMover = this;
	}

    void OnEnable() {
        if (!rigidbody.isKinematic)
            rigidbody.velocity = Vector3.zero;
        UndoManager.RegisterUndoObject(this);
    }

    void OnDisable() {
		if (!rigidbody.isKinematic)
			rigidbody.velocity = Vector3.zero;
        UndoManager.UnregisterUndoObject(this);
    }

    public override IEnumerator DoMove(KaiaSimpleMoveEventArgs moveArgs)
    {
        // Ice and Wind modes use their own durations; every other mode uses time.
        float functiontime = time;

        switch (moveArgs.MoveMode)
        {
            case MovementMode.Ice:
                functiontime = icetime;
                break;
            case MovementMode.Wind:
                functiontime = windtime;
                break;
        }
        // The real position jumps to End first, so anything reading this transform sees the
        // destination at once; only Model is animated.
        transform.position = moveArgs.End;

        Model.transform.position = moveArgs.Start;
        float t = 0;
        while (t < 1)
        {
            // t rises by deltaTime/functiontime per step; for example, 0.02 s steps with a 0.5 s
            // duration add 0.04 each, about 25 steps. Lerp clamps t, so the final overshoot still
            // lands on End.
            t += Time.deltaTime / functiontime;
            Vector3 targetDest = Vector3.Lerp(moveArgs.Start, moveArgs.End, t);
            // Height comes from the object's own y rather than from the interpolation.
            targetDest.y = transform.position.y;
            Model.transform.position = targetDest;
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// The returned action zeroes Model's local offset. Toggling enabled around it runs OnDisable
    /// and OnEnable, which zero any non-kinematic velocity and re-register with UndoManager.
    /// </summary>
    public Action OnSaveUndoSnapshot()
    {
        return () =>
        {
            enabled = false;
            Model.transform.localPosition = Vector3.zero;
            enabled = true;
        };
    }
}
