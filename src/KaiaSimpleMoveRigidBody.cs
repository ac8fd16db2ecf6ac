/*
 * Moves a Rigidbody from a move's start to its end through MovePosition, one step per fixed
 * update, over a set duration, with a shorter icetime for Ice moves, keeping the current height.
 * Velocity is zeroed whenever the component is toggled, which is what its undo restore does.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(KaiaSimpleMoveController))]
[RequireComponent(typeof(Rigidbody))]
public class KaiaSimpleMoveRigidBody : KaiaSimpleMover, IUndoable
{
	public float time = 0.5f;
	public float icetime = 0.4f;

	void Reset()
	{
		GetComponent<KaiaSimpleMoveController>().SimpleMover = this;
	}

	void OnEnable()
	{
		if ( !rigidbody.isKinematic )
		{
			rigidbody.velocity = Vector3.zero;
		}

		UndoManager.RegisterUndoObject( this );
	}

	void OnDisable()
	{
		if ( !rigidbody.isKinematic )
		{
			rigidbody.velocity = Vector3.zero;
		}

		UndoManager.UnregisterUndoObject( this );
	}

	public override IEnumerator DoMove( KaiaSimpleMoveEventArgs moveArgs )
	{
		float functiontime = moveArgs.MoveMode == MovementMode.Ice ? icetime : time;
		float t = 0;
		while ( t < 1.0f )
		{
			// With time 0.5 and a deltaTime of 0.02, t rises by 0.04 per step, so the move takes
			// 25 steps. A t past 1 on the last step is clamped by Vector3.Lerp.
			t += Time.deltaTime / functiontime;
			Vector3 targetDest = Vector3.Lerp(moveArgs.Start, moveArgs.End, t);
			targetDest.y = transform.position.y;

			rigidbody.MovePosition( targetDest );

			yield return new WaitForFixedUpdate();
		}
	}

	public System.Action OnSaveUndoSnapshot()
	{
		return delegate
		{
			// Toggling runs OnDisable and then OnEnable, zeroing velocity on a non-kinematic body
			// and re-registering for undo.
			enabled = false;
			enabled = true;
		};
	}
}
