/*
 * On enable, deactivates this object and its children when it is flagged to be hidden in the free
 * version, or flagged to be hidden in the paid version.
 */
using UnityEngine;

public class OnEnable_CheckFreeVersion : MonoBehaviour 
{
    public bool deactivateIfFree = true;
    public bool deactivateIfPaid = false;
    
	void OnEnable()
    {
	    if (GameManager.FreeVersion == true && deactivateIfFree == true)
        {
            gameObject.SetActiveRecursively(false);
        }
        else if (GameManager.FreeVersion == false && deactivateIfPaid == true)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
