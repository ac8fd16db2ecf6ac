/*
 * On enable, broadcasts OnSetStateInactive to each object in a list and has the main camera show
 * each one in turn. The list is either the objects paired with this one by LevelObjectPair or
 * GameObjectList. The camera then returns to following the player.
 */
using UnityEngine;
using System.Collections;

public class OnEnable_SetStateInactive : MonoBehaviour 
{
    public bool PlayOnLevelPair;
    public GameObject[] GameObjectList;
    public bool IgnoreDuringInit = true;

    IEnumerator SetStateInactive( GameObject[] gobList )
    {
        if(gobList == null || gobList.Length == 0 )
        {
            // An empty or missing list ends the coroutine before the camera is told anything.
            yield break;
        }

        foreach( GameObject gob in gobList )
        {
            if( gob != null )
            {
                gob.BroadcastMessage("OnSetStateInactive", SendMessageOptions.DontRequireReceiver);

				Camera.main.SendMessage("ShowActivatedObject", gob);
				
				// Example: 2 objects wait 0.75 s each, 1.5 s in all. 6 objects wait 0.5 s each, 3
				// s in all.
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
        if(IgnoreDuringInit && Application.isLoadingLevel)
        {
            return;
        }

        if( PlayOnLevelPair )
        {
			GameObject[] gobList = LevelObjectPair.FindLevelObjectPairingList(gameObject);
			StartCoroutine(SetStateInactive(gobList));
        }
        else if( GameObjectList.Length > 0 )
        {
            StartCoroutine(SetStateInactive(GameObjectList));
        }
    }
}
