/*
 * Pairs a path tile type with its scene object; serializable for the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class KaiaPathTile
{
	public KaiaPathTileType tileType;
	public GameObject gObject;
	
}
