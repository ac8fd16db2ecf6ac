/*
 * Lets a clickable object drive the ad controller: when it receives an OnClick message, it calls
 * the pause, resume, skip, start or stop method picked by state.
 */
using UnityEngine;

public class OnClickSetBFGAdState : MonoBehaviour {
	public enum BFGAdState {pause, resume, skip, start, stop};
	public BFGAdState state;
	void OnClick()
	{
		switch(state)
		{
		case BFGAdState.pause:
			BFGAdController.pause();
			break;
		case BFGAdState.resume:
			BFGAdController.resume();
			break;
		case BFGAdState.skip:
			BFGAdController.skip();
			break;
		case BFGAdState.start:
			BFGAdController.start();
			break;
		case BFGAdState.stop:
			BFGAdController.stop();
			break;
		}
	}
}
