/*
 * Holds a list of paired objects, draws red gizmo lines to them when selected, and finds that list
 * for any object in a hierarchy.
 */
using UnityEngine;

public class LevelObjectPair : MonoBehaviour 
{
	public GameObject[] PairedGameObjectList;	

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		foreach(GameObject g in PairedGameObjectList)
		{
			if(g)
				Gizmos.DrawLine(transform.position, g.transform.position);
		}
	}

	/// <summary>
	/// Checks the object itself, then its children, then each parent in turn, and returns the first
	/// list found, or null once the root has none.
	/// </summary>
	public static GameObject[] FindLevelObjectPairingList (GameObject gob)
	{
		LevelObjectPair pair = gob.GetComponent< LevelObjectPair > ();
		if (pair) {
			return pair.PairedGameObjectList;
		}
		
		pair = gob.GetComponentInChildren< LevelObjectPair > ();
		if (pair) {
			return pair.PairedGameObjectList;
		}
		
		if (gob.transform.parent && gob.transform.parent.gameObject)
			return FindLevelObjectPairingList (gob.transform.parent.gameObject);
		return null;
	}
}
