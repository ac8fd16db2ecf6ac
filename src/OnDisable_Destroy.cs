/*
 * When this object is disabled, destroys target, or this object itself if no target is set.
 */
using UnityEngine;

public class OnDisable_Destroy : MonoBehaviour {

    public GameObject target;

	void OnDisable () 
    {
        if(target == null)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(target);
        }
	}
}
