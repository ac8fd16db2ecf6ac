// Starts the game as the host does, from a fresh data folder, and plays until the main menu shows; or
// goes on into a level as its level button would.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class TestGame
{
	/// <summary>A fresh start of the app (the intro plays, menu statics as at launch); untilMenu: on until the menu shows; paid: the paid version.</summary>
	public static void Start(bool untilMenu = true, bool paid = false)
	{
		Engine.Reset();	// the last test's objects go before the fresh data folder is read
		foreach (FieldInfo f in typeof(EventPublisher).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);	// no handlers at launch
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		if (paid) Paid();
		IOSDocumentPrefs.Load();
		DR.Load();
		AchievementManager.Load();
		typeof(MainMenuManager).GetField("AppStartup", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		OnClick_SetScreenType.LastScreen = ScreenType.Undefined;
		WorldButton.WorldID = WorldButton.WorldOffset = 0;
		StoreItemButton.AllowPurchase = true;
		Tutorial.TutorialActive = true;
		GameHost.Start(Application.persistentDataPath);
		for (int i = 0; i < 600 && untilMenu && GameHost.Visible("Play Button") == null; i++) Engine.Step();
	}

	/// <summary>From the main menu into level id (3..82 world levels, 83..102 bonus levels), as its button would load it.</summary>
	public static void Level(int id, bool paid = false)
	{
		Start(paid: paid);
		int world = id >= 83 ? (id - 83) / 4 + 1 : (id - 3) / 16 + 1;
		WorldButton.WorldID = world;
		WorldButton.WorldOffset = 2 + 16 * (world - 1);
		KQSceneManager.LoadScene(id);
		Engine.Run(2f);
	}

	/// <summary>The paid version: only tests may turn the game paid.</summary>
	public static void Paid() { GlobalSettings.SetGameUnlocked(); }
}
