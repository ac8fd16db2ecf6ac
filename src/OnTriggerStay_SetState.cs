/*
 * Tracks whether a collider tagged "Player" or "Box" is inside the trigger. It broadcasts
 * OnSetStateActive on the first stay callback and OnSetStateInactive when such a collider exits.
 * Undo restores the flag without broadcasting.
 */
using UnityEngine;

public class OnTriggerStay_SetState : MonoBehaviour, IUndoable
{
	
	private bool IsActive;
	void OnEnable()
	{
		UndoManager.RegisterUndoObject(this);
	}

	void OnDisable()
	{
		UndoManager.UnregisterUndoObject(this);
	}	
	

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "Box")
		{
			if (!IsActive)
			{
				IsActive = true;
				gameObject.BroadcastMessage("OnSetStateActive", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "Box")
		{
			// One tagged collider leaving clears the flag even if another stays; the next stay
			// callback then activates again.
			if (IsActive)
			{
				IsActive = false;
				gameObject.BroadcastMessage("OnSetStateInactive", SendMessageOptions.DontRequireReceiver);
			}
		}
	}


	public System.Action OnSaveUndoSnapshot()
	{
		bool savedState = IsActive;
		
		return () =>
		{
			IsActive = savedState;
		};
	}
}
