/*
 * A level event for the tutorials: what raised it and its id (-1 any event, -2 an error, else the
 * tutorial step; a camera switch sends the CameraMode).
 */
using System;

public class LevelEventArgs : EventArgs
{
	public EventTriggerType eventTrigger;
	public int eventID;

	public LevelEventArgs(EventTriggerType eventTrigger, int eventID)
	{
		this.eventTrigger = eventTrigger;
		this.eventID = eventID;
	}
}
