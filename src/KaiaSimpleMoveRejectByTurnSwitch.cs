/*
 * Rejects a controller's moves whose raised line crosses a collider on the TurnSwitch layer, but
 * only when the move meets the switch's front face. Moves already rejected by earlier handlers are
 * skipped.
 */
using System;
using UnityEngine;

public class KaiaSimpleMoveRejectByTurnSwitch : MonoBehaviour
{
	public KaiaSimpleMoveController	_KaiaController;
	private LayerMask				TurnSwitchLayer;

	public Vector3					RaycastOffset = new Vector3( 0, 0.5f, 0 );

	void Awake()
	{
		// NameToLayer returns a layer index, which is stored in a LayerMask and cast back to int
		// to build the single-layer bit mask.
		TurnSwitchLayer = LayerMask.NameToLayer("TurnSwitch");
	}


	void OnEnable()
	{
		KaiaSimpleMoveController.MoveTestEvent += new EventHandler< KaiaMoveTestEventArgs >(HandleMoveTestEvent);
	}

	void OnDisable()
	{
		KaiaSimpleMoveController.MoveTestEvent -= new EventHandler< KaiaMoveTestEventArgs >(HandleMoveTestEvent);
	}

	void Reset()
	{
		_KaiaController = GetComponentInChildren<KaiaSimpleMoveController>();
	}	

	void HandleMoveTestEvent(object sender, KaiaMoveTestEventArgs args)
	{
		if ( sender != _KaiaController )
		{
			return;
		}

		// only perform test if previously passed
		if ( args.RejectMove )
		{
			return;
		}

		// cast a ray
		Vector3 start = args.Start + RaycastOffset;
		Vector3 end = args.End + RaycastOffset;
		RaycastHit hitInfo;
		Physics.Linecast(start, end, out hitInfo, 1 << (int)TurnSwitchLayer );	

		// if it hits;
		if ( hitInfo.transform ) 
		{
			Vector3 dir = end - start;
			dir.Normalize();

			// if the trigger line actually hits the proper face of the turn switch
			if ( Vector3.Dot( dir, hitInfo.transform.forward) < -0.9f )
			{
				args.RejectMove = true;
			}			
		}
	}
}
