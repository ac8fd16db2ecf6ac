/*
 * When enabled, fires a level event with eventTrigger and eventID. It fires at once if delay is
 * zero, otherwise after delay seconds through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class OnEnable_ActivateNextTutorial : MonoBehaviour 
{
    public EventTriggerType eventTrigger;
    public int eventID = -1;
    public float delay = 0.01f;
    
	void OnEnable()
    {
        if(delay == 0)
        {
            Debug.Log("Triggering Level Event!");
            EventPublisher.OnLevelEvent(this, eventTrigger, eventID);
        }
        else
        {
            StartCoroutine("DelayedEvent");
        }
    }
	
	IEnumerator DelayedEvent()
    {
        yield return new WaitForSeconds(delay);        
        EventPublisher.OnLevelEvent(this, eventTrigger, eventID);
    }
}
