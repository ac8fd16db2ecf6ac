/*
 * In Awake, places the object at freePosition in the free version and at paidPosition otherwise.
 */
using UnityEngine;

public class OnEnable_ChangePosition : MonoBehaviour 
{
    public Vector3 paidPosition = Vector3.zero;
    public Vector3 freePosition = Vector3.zero;
    
	void Awake()
    {
        // A zero paidPosition counts as unset, so the object's starting local position is used
        // instead.
        if(paidPosition == Vector3.zero)
        {
            paidPosition = transform.localPosition;
        }
    
	    if (GameManager.FreeVersion)
        {
            transform.localPosition = freePosition;
        }
        else
        {
            transform.localPosition = paidPosition;
        }
    }
	
	void Update () 
    {
	
	}
}
