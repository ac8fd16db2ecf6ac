/*
 * What a light beam hands each object it hits (through the OnLightHit message): where the beam goes
 * on from, its direction, the hit, and whether it stops there. Receivers change it.
 */
using UnityEngine;

public class LightParams
{
	public Vector3 Position;
	public Vector3 Direction;
	public RaycastHit Hit;
	public bool Stop;
}
