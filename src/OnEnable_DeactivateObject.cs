/*
 * On enable, finds target by name if it is unset, deactivates it along with its children, then
 * destroys it.
 */
using UnityEngine;

public class OnEnable_DeactivateObject : MonoBehaviour 
{
    public GameObject target;
    public string targetName = "LoadingScreen";
    
	void OnEnable()
    {
		if(target == null && targetName != string.Empty)
		{
			target = GameObject.Find(targetName);
		}
		
		if (target != null)
        {
            target.SetActiveRecursively(false);
        }
		
		Destroy(target);
    }
}
