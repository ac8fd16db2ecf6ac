/*
 * Forwards Activate and Deactivate messages to this object and its children as OnSetStateActive
 * and OnSetStateInactive.
 */
using UnityEngine;

public class OnLightHit_SetState : MonoBehaviour
{
    void Activate()
    {
        gameObject.BroadcastMessage("OnSetStateActive", SendMessageOptions.DontRequireReceiver);
    }

    void Deactivate()
    {
        gameObject.BroadcastMessage("OnSetStateInactive", SendMessageOptions.DontRequireReceiver);
    }
}
