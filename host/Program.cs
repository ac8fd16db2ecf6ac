// The start: plays the engine's part for the game. Typed lines on standard input stand for the touch
// screen (see README): click NAME, key NAME, drag X,Z X,Z ... (or drag NAME DX), wait SECONDS, pause, resume,
// show, quit.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		GameHost.Start(Environment.GetEnvironmentVariable("GAME_DATA") ?? "save");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!GameHost.Do(line)) break;
		}
		return 0;
	}
}
