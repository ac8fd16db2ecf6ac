/*
 * A bone's local pose: Position and Rotation (identity until set). a - b is the change from b to a,
 * d1 + d2 chains two changes.
 */
using UnityEngine;

public struct BoneAtom
{
	public Vector3 Position;
	Quaternion rotation;
	bool hasRotation;

	public BoneAtom(Vector3 position, Quaternion rotation)
	{
		Position = position;
		this.rotation = rotation;
		hasRotation = true;
	}

	public Quaternion Rotation
	{
		get { return hasRotation ? rotation : Quaternion.identity; }
		set { rotation = value; hasRotation = true; }
	}

	public static BoneAtom operator -(BoneAtom a, BoneAtom b)
	{
		return new BoneAtom(a.Position - b.Position, Quaternion.Inverse(b.Rotation) * a.Rotation);
	}

	public static BoneAtom operator +(BoneAtom a, BoneAtom b)
	{
		return new BoneAtom(a.Position + b.Position, a.Rotation * b.Rotation);
	}
}
