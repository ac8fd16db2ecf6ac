/*
 * Raises KaiaDrawPathInput.MaxPathLength by one, then disables itself and reports a cursor-move
 * level event.
 */
using UnityEngine;

public class ExtraPath : Item {

	public override void Activate ()
	{
		KaiaDrawPathInput.MaxPathLength++;
		this.enabled = false;
		EventPublisher.OnLevelEvent(this, EventTriggerType.OnCursorMove, -1);
	}
}
