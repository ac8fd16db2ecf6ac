/*
 * On enable, walks a list of objects and broadcasts OnSetStateActive to each one, asking the main
 * camera to show each in turn. The list is either the objects paired with this one by
 * LevelObjectPair or GameObjectList. Afterwards the camera is sent back to follow the player.
 */
using UnityEngine;
using System.Collections;

public class OnEnable_SetStateActive : MonoBehaviour 
{
    public bool PlayOnLevelPair;
    public GameObject[] GameObjectList;
    public bool IgnoreDuringInit = true;

    IEnumerator SetStateActive( GameObject[] gobList )
    {
        Debug.Log("send messgae");
        
        if(gobList == null || gobList.Length == 0 )
        {
            // An empty or missing list ends the coroutine before the camera is told anything.
            yield break;
        }

        foreach( GameObject gob in gobList )
        {
            if( gob != null )
            {
                gob.BroadcastMessage("OnSetStateActive", SendMessageOptions.DontRequireReceiver);

				Camera.main.SendMessage("ShowActivatedObject", gob);
				
				// Shorter lists get a longer pause per object. With three or fewer, each waits
				// 0.75 s, so 3 objects take 2.25 s. With four or more, each waits 0.5 s, so 4
				// objects take 2 s.
				if (gobList.Length <= 3)
				{
					yield return new WaitForSeconds(0.75f);
				}
				else
				{
					yield return new WaitForSeconds(0.5f);
				}

                
            }
        }
		
		Camera.main.SendMessage("FollowPlayer");
    }
    
    void OnEnable()
    {
        Debug.Log("send messgae");
        
        if(IgnoreDuringInit && Application.isLoadingLevel)
        {
            return;
        }

        if( PlayOnLevelPair )
        {
			GameObject[] gobList = LevelObjectPair.FindLevelObjectPairingList(gameObject);
			StartCoroutine(SetStateActive(gobList));
        }
        else if( GameObjectList.Length > 0 )
        {
            StartCoroutine(SetStateActive(GameObjectList));
        }
    }
}
