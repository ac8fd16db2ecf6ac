/*
 * On trigger entry by an accepted tag, broadcasts OnToggleState through this object's hierarchy
 * and marks it as toggled. ToggleOnce blocks repeats until an undo restores the flag. With
 * DeactivateAfterCheck, the collider and this component switch off after the first entry, accepted
 * or not.
 */
using UnityEngine;

public class OnTriggerEnter_ToggleState : MonoBehaviour, IUndoable
{	
	public string[] ValidTags;
	public bool ToggleOnce;
	private bool HasToggled;
	public bool DeactivateAfterCheck;
		
	void OnEnable()
	{
		UndoManager.RegisterUndoObject(this);
	}

	void OnDisable()
	{
		UndoManager.UnregisterUndoObject(this);
	}		
	
	void OnTriggerEnter(Collider other)
	{
		if (ToggleOnce && HasToggled)
		{
			return;
		}
		
		if (!IsValidTag(other.tag))
		{
			if (DeactivateAfterCheck)
			{
				this.collider.enabled = false;
				this.enabled = false;
			}
			return;
		}
		Debug.Log("Pass!");
		gameObject.BroadcastMessage("OnToggleState", SendMessageOptions.DontRequireReceiver);
		HasToggled = true;
		
		if (DeactivateAfterCheck)
		{
			this.collider.enabled = false;
			this.enabled = false;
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


	public System.Action OnSaveUndoSnapshot()
	{
		bool savedState = HasToggled;
		
		return () =>
		{
			// The saved value is applied only when ToggleOnce is set and a toggle has happened
			// since.
			if (ToggleOnce && HasToggled)
			{
				HasToggled = savedState;
			}
		};
	}
}
