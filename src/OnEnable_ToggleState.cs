/*
 * When enabled with PlayOnLevelPair set, waits half a second if UseDelay is set. It then sends
 * ToggleState to the parent with the objects paired to this one by LevelObjectPair.
 */
using UnityEngine;
using System.Collections;

public class OnEnable_ToggleState : MonoBehaviour 
{
    public bool PlayOnLevelPair;
    public GameObject[] GameObjectList;
    public bool IgnoreDuringInit = true;
    public bool UseDelay = true;

    void OnEnable()
    {
        if(IgnoreDuringInit && Application.isLoadingLevel)
        {
            return;
        }

        if( PlayOnLevelPair )
        {
            StartCoroutine( "DelayedMessage" );
        }
        else if( GameObjectList.Length > 0 )
        {
        }
    }

    IEnumerator DelayedMessage()
    {
        if (UseDelay == true)
        {
            yield return new WaitForSeconds(0.5f);
        }

        // The pairing is looked up after the delay, not at enable time.
        GameObject[] pairedGobList = LevelObjectPair.FindLevelObjectPairingList(gameObject);
        transform.parent.SendMessage("ToggleState", pairedGobList);
    }
}
