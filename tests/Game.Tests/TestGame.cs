// Starts the game as the host does, from a fresh data folder, and plays until the main menu shows.
using System;
using System.IO;
using UnityEngine;

public static class TestGame
{
	public static void Start()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		IOSDocumentPrefs.Load();
		AchievementManager.Load();
		GameHost.Start(Application.persistentDataPath);
		for (int i = 0; i < 600 && GameHost.Visible("Play Button") == null; i++) Engine.Step();
	}
}
