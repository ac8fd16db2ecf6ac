// The start: plays the engine's part for the game (see README).
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Debug.Log("host: nothing to start yet");
		return 0;
	}
}
