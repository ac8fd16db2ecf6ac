/*
 * When this object is disabled, broadcasts OnSetStateActive to a set of objects and their
 * children. The set is either the objects paired with this one by LevelObjectPair or the inspector
 * list GameObjectList.
 */
using UnityEngine;

public class OnDisable_SetStateActive : MonoBehaviour 
{
    public bool PlayOnLevelPair;
    public GameObject[] GameObjectList;
    public bool IgnoreDuringInit = true;

    void SetStateActive( GameObject[] gobList )
    {
        if(gobList == null || gobList.Length == 0 )
        {
            return;
        }

        foreach( GameObject gob in gobList )
        {
            if( gob != null )
            {
                // With DontRequireReceiver, objects that have no handler are passed over without
                // an error.
                gob.BroadcastMessage("OnSetStateActive", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
	
    void OnDisable()
    {
        // When IgnoreDuringInit is set, disables that happen while a level is loading trigger
        // nothing.
        if(IgnoreDuringInit && Application.isLoadingLevel)
        {
            return;
        }

        if( PlayOnLevelPair )
        {
			GameObject[] gobList = LevelObjectPair.FindLevelObjectPairingList(gameObject);
			SetStateActive(gobList);
        }
        else if( GameObjectList.Length > 0 )
        {
            SetStateActive(GameObjectList);
        }
    }
}
