/*
 * Moves a CharacterController from a move's start point to its end point in small steps, one step
 * per fixed update, keeping the current height. The controller's coroutine waits on DoMove, so the
 * next queued move starts only after this one ends. Fall moves produce no motion here.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(KaiaSimpleMoveController))]
[RequireComponent(typeof(CharacterController))]
public class KaiaSimpleMoveCharacter : KaiaSimpleMover
{
	protected CharacterController _CharacterController;
	public float MoveSpeed = 2.0f;

	void Awake()
	{
		_CharacterController = GetComponent<CharacterController>();	
	}

	/// <summary>
	/// When the component is reset in the editor, it registers itself as the sibling controller's
	/// mover.
	/// </summary>
	void Reset()
	{
		GetComponent<KaiaSimpleMoveController>().SimpleMover = this;
	}

	public override IEnumerator DoMove( KaiaSimpleMoveEventArgs moveArgs )
	{
		if ( moveArgs.MoveMode != MovementMode.Fall )
		{
		float lerpTime = 0;
		while ( lerpTime < 1.0f )
		{
			// With MoveSpeed 2 and a deltaTime of 0.02, lerpTime rises by 0.04 each step, so the
			// move takes 25 steps.
			lerpTime += MoveSpeed * Time.deltaTime;
			if ( lerpTime >= 1.0f )
				lerpTime = 1.0f;
			Vector3 targetDest = Vector3.Lerp( moveArgs.Start, moveArgs.End, lerpTime );
			// Only the horizontal position is driven, so the move leaves height to the
			// CharacterController.
			targetDest.y = transform.position.y;
			// Move takes an offset from the current position, so collisions can leave the
			// character short of the lerp target.
			_CharacterController.Move( targetDest - transform.position );
			yield return new WaitForFixedUpdate();
		}
		}
	}
}
