/*
 * Hides this object and its children delay seconds after it is enabled, or sooner on any left
 * mouse click while it is active.
 */
using UnityEngine;
using System.Collections;

public class OnEnable_DeactivateAfterDelay : MonoBehaviour 
{
    public float delay = 0.0f;
    
	void OnEnable()
    {
        StartCoroutine("DelayedDeactivate");
    }

    IEnumerator DelayedDeactivate()
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActiveRecursively(false);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) == true)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
