/*
 * Reflects a light ray that hits this object's front face and stops any other ray. A sparkle is
 * shown only in frames where a ray reflects. OnLightHit sets lightHit and LateUpdate clears it, so
 * the sparkle turns off in the first frame no ray reflects.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class OnLightHit_ReflectByNormal : MonoBehaviour
{
	public Transform ReflectPoint = null;
	
	public GameObject ReflectSparkle;
    private bool lightHit = false;
    public int tutorialEventID = -1;
        
    void OnLightHit(LightParams lightParams)
    {
        // Both vectors are unit length, so this is the cosine of the angle between them. For
        // example, 0.8 rounds to 1 and reflects, while 0.3 rounds to 0 and stops the ray.
        if( Mathf.RoundToInt(Vector3.Dot(transform.forward, lightParams.Hit.normal)) == 1)
        {
            if( ReflectPoint != null )
            {
                // The ray continues from ReflectPoint when one is set.
                lightParams.Position = ReflectPoint.position;
            }
            
            lightParams.Direction = Vector3.Reflect(lightParams.Direction, lightParams.Hit.normal);
            
            if(tutorialEventID >= 0)
            {
                NGUIDebug.Log("Firing light event");
                EventPublisher.OnLevelEvent(this, EventTriggerType.OnLightReflect, tutorialEventID);
            }
            if(ReflectSparkle)
            {
                ReflectSparkle.SetActiveRecursively(true);
            }
            lightHit = true;
        }
        else
        {
            lightParams.Stop = true;
        }
    }
    
    void LateUpdate()
    {
        if(lightHit == false && ReflectSparkle && ReflectSparkle.active)
        {
            ReflectSparkle.SetActiveRecursively(false);
        }
        lightHit = false;
    }
}
