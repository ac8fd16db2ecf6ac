/*
 * Tells whether Kaia or a pushable box stands on this tile.
 */
using UnityEngine;

public class CheckAbove : MonoBehaviour
{
	public bool isBlocked()
	{
		int mask = (1 << LayerMask.NameToLayer("Kaia")) | (1 << LayerMask.NameToLayer("Pushable"));
		return Physics.Raycast(transform.position + Vector3.down, Vector3.up, 2f, mask);
	}
}
