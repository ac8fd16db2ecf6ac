/*
 * Sent while a path is drawn: the position of its newest tile (zero when there is none).
 */
using System;
using UnityEngine;

public class PathDrawEventArgs : EventArgs
{
	public Vector3 newPos;

	public PathDrawEventArgs(Vector3 newPos)
	{
		this.newPos = newPos;
	}
}
