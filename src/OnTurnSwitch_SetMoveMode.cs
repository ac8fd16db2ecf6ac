/*
 * When a mover ends within half a unit of this tile horizontally, with an accepted incoming mode
 * and an accepted tag, replaces the event's move mode. It picks the clockwise or counter-clockwise
 * mode by the direction of travel against this object's right axis, with no animation.
 */
using UnityEngine;

public class OnTurnSwitch_SetMoveMode : MonoBehaviour
{
	public string[] ValidTags;
	public MovementMode[] ValidIncomingMoveModes;
	public MovementMode ClockWiseMoveMode;
	public MovementMode CCWMoveMode;
	
	void OnEnable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent += HandleKaiaSimpleMoveControllerSimpleMoveEvent;
	}
	
	void OnDisable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent -= HandleKaiaSimpleMoveControllerSimpleMoveEvent;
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
			// The mode is checked before the sender is cast, so events with unlisted modes return
			// early.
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
			
			 // Travel along -right gives a dot of -1 and picks CCW. Travel along +right (1) or
			 // perpendicular to it (0) picks clockwise.
			 if (Vector3.Dot(moveDirection, transform.right) < 0f)
			{
				e.MoveMode = CCWMoveMode;
			}
			else
			{
				e.MoveMode = ClockWiseMoveMode;
			}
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
}
