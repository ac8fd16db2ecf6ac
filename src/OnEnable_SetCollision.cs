/*
 * Turns the first collider on CollisionGameObject or its children on or off, following
 * EnableCollision. This happens on enable, or only when a state owner calls OnStateEnable if
 * UseStateInterface is set. When IgnoreDuringInit is set, level loading is skipped.
 */
using UnityEngine;

public class OnEnable_SetCollision : MonoBehaviour, IStateObject 
{
    public bool UseStateInterface;
    
    public bool SetForLevelPair;
    public GameObject CollisionGameObject;
    public bool EnableCollision;
    public bool IgnoreDuringInit = true;
    
	void OnEnable()
    {
        if(UseStateInterface)
        {
            return;
        }

        OnStateEnable();
    }

    public void OnStateEnable()
    {
        if(IgnoreDuringInit && Application.isLoadingLevel)
        {
            return;
        }

        if(null != CollisionGameObject)
        {
            Collider collision = CollisionGameObject.GetComponentInChildren<Collider>();
            if(collision)
            {
                collision.enabled = EnableCollision;
            }
        }
    }

    public void OnStateDisable()
    {
    }
}
