/*
 * Sent when a level ends: the player's paths and time against the par, and whether the animal
 * was rescued.
 */
using System;

public class LevelEndEventArgs : EventArgs
{
	public int playerPaths;
	public int parPaths;
	public int playerTime;
	public float parTime;
	public bool gotAnimal;

	public LevelEndEventArgs(int playerPaths, int parPaths, int playerTime, float parTime, bool gotAnimal)
	{
		this.playerPaths = playerPaths;
		this.parPaths = parPaths;
		this.playerTime = playerTime;
		this.parTime = parTime;
		this.gotAnimal = gotAnimal;
	}
}
