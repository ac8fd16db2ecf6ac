/*
 * Sent when a level starts: its name, type, par paths and par time.
 */
using System;

public class LevelStartEventArgs : EventArgs
{
	public string levelName;
	public LevelType levelType;
	public int parPaths;
	public float parTime;

	public LevelStartEventArgs(string levelName, LevelType levelType, int parPaths, float parTime)
	{
		this.levelName = levelName;
		this.levelType = levelType;
		this.parPaths = parPaths;
		this.parTime = parTime;
	}
}
