/*
 * On trigger entry by an accepted tag, finds a move controller on that object or its children and
 * pushes MoveToPush into it.
 */
using UnityEngine;

public class OnTriggerEnter_PushMove : MonoBehaviour
{
	public string[] ValidTags;
	public KaiaSimpleMoveRequest MoveToPush;

	public bool OnceOnly;
	protected bool AlreadyTriggered;
	
	void OnTriggerEnter(Collider other)
	{
		if (OnceOnly && AlreadyTriggered)
        {
            return;
        }
		
		if (!IsValidTag(other.tag))
		{
			return;
		}
		
		KaiaSimpleMoveController kObject = other.gameObject.GetComponentInChildren<KaiaSimpleMoveController>();
		if(kObject != null)
		{
			// The flag is set only when a controller is found, so entries without one do not use
			// up the single OnceOnly trigger.
			AlreadyTriggered = true;
		    kObject.PushMove(MoveToPush);
		}
	}
	
	private bool IsValidTag (string inTag)
	{
		foreach (string vTag in ValidTags)
		{
			if (vTag == inTag)
				return true;
		}
		
		return false;
	}
}
