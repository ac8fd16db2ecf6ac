/*
 * At start, places objects evenly around a circle and turns each to match its angle.
 */
using UnityEngine;

public class CircularArrangement : MonoBehaviour {

	// Use this for initialization
	void Start () {
        for (int i = 0; i < objectCount; i++)
        {
            // With 4 objects the angles are 0, 90, 180 and 270 degrees. objectCount must not
            // exceed the length of objectArray.
            float angle = i * Mathf.PI * 2 / objectCount;
            // The whole vector is scaled by radius, z included, and is then used as a world
            // position.
            Vector3 pos = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), objectArray[i].transform.position.z) * radius;

            AssignObject(i, pos, angle);
        }
	}


    void AssignObject(int id, Vector3 pos, float angle)
    {
        
            objectArray[id].transform.position = pos;
            // Adds 270 degrees, so the object at 90 degrees gets a z rotation of 360.
            objectArray[id].transform.localEulerAngles = new Vector3(0,0,(angle * Mathf.Rad2Deg) + 270);
        
    }

    public int objectCount;
    public float radius;
    public GameObject[] objectArray;
}
