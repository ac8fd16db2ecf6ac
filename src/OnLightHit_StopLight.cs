/*
 * Ends any light ray that hits this object's collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class OnLightHit_StopLight : MonoBehaviour
{
    void OnLightHit(LightParams lightParams)
    {
        lightParams.Stop = true;
    }
}
