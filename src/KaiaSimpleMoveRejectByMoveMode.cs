/*
 * Rejects player moves that would end inside this object's collider, when the move's mode is in
 * InvalidMoveModes, or, for Custom moves, when its animation name is in CustomModes. Moves already
 * rejected are left alone, as are all moves while this object's own controller is moving, when
 * IsMovingObject is set. Because it returns early on an existing rejection, the only value it can
 * write is true, or false over a move that was still accepted.
 */
using System;
using UnityEngine;

public class KaiaSimpleMoveRejectByMoveMode : MonoBehaviour
{
	public MovementMode[]	InvalidMoveModes;
	public string[] CustomModes;
	public bool				IsMovingObject;

	private KaiaSimpleMoveController Controller;

	void Start()
	{
		if ( IsMovingObject )
		{
			Controller = GetComponent<KaiaSimpleMoveController>();
			if ( Controller == null )
			{
				Debug.LogError( "Could not find KaiaSimpleMoveController on Moving Object: " + name, gameObject );
			}
		}
	}

	void OnEnable()
	{
		KaiaSimpleMoveController.MoveTestEvent += new EventHandler<KaiaMoveTestEventArgs>(HandleMoveTestEvent);
	}

	void OnDisable()
	{
		KaiaSimpleMoveController.MoveTestEvent -= new EventHandler<KaiaMoveTestEventArgs>(HandleMoveTestEvent);
	}

	void HandleMoveTestEvent(object sender, KaiaMoveTestEventArgs args)
	{
		if ( args.RejectMove )
		{
			return;
		}

		if ( IsMovingObject )
		{
			if ( Controller != null )
			{
				if ( Controller.isMoving )
				{
					return;
				}
			}
		}

		KaiaSimpleMoveController sender_Controller = sender as KaiaSimpleMoveController;
		// Moves sent by controllers on objects not tagged Player are ignored.
		if ( sender_Controller.gameObject.tag != "Player")
		{
			return;
		}

		// reject if move is towards a blocker
		Vector3 point = args.End;
		// The end point is lifted to the transform's height plus half the bounds height, so the
		// test is not missed because of the end point's own height.
		point.y = collider.transform.position.y + collider.bounds.extents.y;

		if ( collider.bounds.Contains( point ) )
		{
			bool isInvalidMode = false;
			if(args.MoveMode != MovementMode.Custom)
			{
				foreach ( MovementMode mode in InvalidMoveModes )
				{
					if ( mode == args.MoveMode )
					{
						isInvalidMode = true;
						break;
					}
				}
			}
			else
			{
				foreach( string value in CustomModes )
				{
					if(value == args.CustomAnim)
					{
						isInvalidMode = true;
						break;
					}
				}
			}
			args.RejectMove = isInvalidMode;
		}
	}
}
