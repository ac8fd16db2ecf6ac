/*
 * Lays a path one tile per call: each new position is compared with the last to pick a piece, a
 * clone of that piece is placed at the previous position, and a head object is moved and turned to
 * mark where the trail ends. PlaceTile drives this by calling CheckNextTileType, which also sets
 * the turn angle that the head is then rotated by. Both methods share the previous direction,
 * position and angle fields. When the tile list is empty, PlaceTile calls Reset first, so the
 * first tile placed is always the Tail.
 */
using UnityEngine;
using System.Collections.Generic;

public class KaiaPathSpawner : MonoBehaviour
{
	KaiaPathTileType tileType;
	
	[SerializeField]
	protected KaiaPathTile[] tileTypeArray;
	
	public GameObject head;
	
	/// <summary>
	/// Holds the raw difference nextPosition minus prevPosition, not a unit vector;
	/// CheckNextTileType normalizes it itself.
	/// </summary>
	Vector3 nextDirection;
	Vector3 prevDirection = Vector3.forward; //set first Facing the way you want the trail to go
	Vector3 prevPosition;
	Vector3 nextPosition;
	
	Vector3 origPosition;
	
	public float headOriginalAngle;
	
	/// <summary>
	/// Turn in degrees set by CheckNextTileType, negated for counterclockwise turns, then added to
	/// the head's yaw.
	/// </summary>
	float angle;
	float prevAngle;
	
	//to save which tiles have been spawned
	public List<GameObject> tileSpawnList = new List<GameObject>();
	
	// Use this for initialization
	void OnEnable ()
	{
		// The first tile is therefore placed at the spawner's own position.
		prevPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	//for tutorial
	public void PlaceTile(Vector3 nextPosition)
	{
		if (tileSpawnList.Count == 0) 
		{
			Reset();
		}
		
		Debug.Log("Next position is " + nextPosition);
		head.transform.position = nextPosition;
		
		nextDirection = (nextPosition - prevPosition);
		Debug.LogWarning("Next dir " + nextDirection);
		
		// This call also sets angle, which is used to turn the head below.
		tileType = CheckNextTileType(nextDirection, tileSpawnList.Count);
		
		Debug.Log("tileType is " + tileType.ToString());
		
		//pick tile type to instantiate
		foreach (KaiaPathTile kpt in tileTypeArray) 
		{
			if (kpt.tileType == tileType && kpt.gObject != null) 
			{
				// Only the first entry with a matching type and a prefab is used; if none matches,
				// no tile is added, yet the previous-state fields below still advance.
				GameObject spawnedTile = Instantiate(kpt.gObject) as GameObject;
				
				//position clones at prev position since head is already set to next position
				spawnedTile.transform.position = prevPosition;
				
				//save position for the next tile to be placed
				head.transform.position = nextPosition;
				//set each cloned tile's default rotation to the head's current rotation
				spawnedTile.transform.rotation = head.transform.rotation;
			
				// The head turns after the clone has copied its rotation, so a turn piece keeps
				// the incoming heading and the next tile gets the new one.
				if (tileType != KaiaPathTileType.Straight) 
				{
					head.transform.localEulerAngles += new Vector3(0f, angle, 0f);
				}
				//Tail must face the head's first position
				if (tileType == KaiaPathTileType.Tail) 
				{
					spawnedTile.transform.rotation = head.transform.rotation;
				}
				
				tileSpawnList.Add(spawnedTile);
				break;
			}
		}
		
		prevDirection = nextDirection;
		prevPosition = nextPosition;
		prevAngle = angle;
	}
	
	public void Reset() 
	{
		head.transform.position = Vector3.zero;
		prevPosition = transform.position;
		//remove spawned trail tiles
		for (int i = 0; i < tileSpawnList.Count; i++) 
		{
			Destroy(tileSpawnList[i]);  
		}
		tileSpawnList.Clear();
		angle = 0f;
		prevAngle = 0f;
	}
	
	
	//get which tile to display
	public KaiaPathTileType CheckNextTileType(Vector3 direction, int index) 
	{
		Debug.LogWarning("Index is " + index);
		//get angle between dir vectors
		angle = Vector3.Angle(direction.normalized, prevDirection.normalized);
		Debug.Log("Direction is " + direction);
		Debug.Log("prevDirection is " + prevDirection.normalized);
		Debug.Log("Direction is " + direction.normalized);
		Debug.Log("Angle in degrees is " + angle);
		
		KaiaPathTileType tempType;
		
		if ( angle < 45 )
		{
			tempType = KaiaPathTileType.Straight;
		}
		else if ( angle > 145) 
		{
			tempType = KaiaPathTileType.TurnAround;
		}
		else if ( Vector3.Cross(direction.normalized, prevDirection.normalized).y > 0 ) 
		{
			angle = -angle;
			tempType = KaiaPathTileType.TurnCCW;
		}
		else 
		{
			tempType = KaiaPathTileType.TurnCW;
		}
			
		// The tail check runs after angle is computed, so angle is still set for the first tile.
		if(index == 0)
		{
			Debug.Log("It's the Tail!");
			return KaiaPathTileType.Tail;
		}
		
		return tempType;
	}
	
}
