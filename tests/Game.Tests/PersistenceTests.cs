// J41 persistence: IOSDocumentPrefs (encrypted Gamedata) and GlobalSettings (BuildSettings); a save file damaged
// in the middle after playing level 1.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from an empty data folder of its own, except the last, which plays a level to
/// produce a real save.
/// </summary>
public class PersistenceTests
{
	/// <summary>
	/// The engine is reset, and persistentDataPath is pointed at a new folder under the temp path
	/// with a random name. Prefs are then loaded from that empty folder, so no test sees another's
	/// saves.
	/// </summary>
	static string FreshDataFolder()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		IOSDocumentPrefs.Load();
		return Application.persistentDataPath;
	}

	[Fact]
	public void PrefsSurviveAReloadFromDiskAndAreNotPlainText()
	{
		string folder = FreshDataFolder();
		IOSDocumentPrefs.SetInt("Gems", 1234);
		IOSDocumentPrefs.SetFloat("Volume", 0.75f);
		IOSDocumentPrefs.SetString("Name", "Kaia");
		IOSDocumentPrefs.SetBool("Seen", true);

		// Load re-reads the file, so the values below must come back from disk and not from memory
		// alone.
		IOSDocumentPrefs.Load();
		Assert.Equal(1234, IOSDocumentPrefs.GetInt("Gems"));
		Assert.Equal(0.75f, IOSDocumentPrefs.GetFloat("Volume"));
		Assert.Equal("Kaia", IOSDocumentPrefs.GetString("Name"));
		Assert.True(IOSDocumentPrefs.GetBool("Seen"));
		// An unknown key returns the default passed in, here 7.
		Assert.Equal(7, IOSDocumentPrefs.GetInt("Missing", 7));

		// Neither a key nor a string value may appear as plain text in the Gamedata file.
		string file = File.ReadAllText(Path.Combine(folder, "Gamedata"));
		Assert.DoesNotContain("Gems", file);
		Assert.DoesNotContain("Kaia", file);
	}

	[Fact]
	public void HasKeyAndDeleteAll()
	{
		string folder = FreshDataFolder();
		Assert.False(IOSDocumentPrefs.HasKey("Stars"));
		IOSDocumentPrefs.SetInt("Stars", 3);
		Assert.True(IOSDocumentPrefs.HasKey("Stars"));

		IOSDocumentPrefs.DeleteAll();
		// DeleteAll removes the Gamedata file as well as the values in memory.
		Assert.False(File.Exists(Path.Combine(folder, "Gamedata")));
		Assert.False(IOSDocumentPrefs.HasKey("Stars"));
		Assert.Equal(0, IOSDocumentPrefs.GetInt("Stars"));
	}

	[Fact]
	public void ShippedBuildSettingsAreTheFreeVersionUntilUnlocked()
	{
		string folder = FreshDataFolder();
		GlobalSettings.GetBuildSettingsFromFile();
		Assert.True(GlobalSettings.FreeVersion);
		Assert.False(GlobalSettings.HighDefVersion);
		Assert.DoesNotContain("1,0", File.ReadAllText(Path.Combine(folder, "BuildSettings")));

		// The unlock is written to disk: reading BuildSettings again keeps the paid state.
		GlobalSettings.SetGameUnlocked();
		Assert.False(GlobalSettings.FreeVersion);
		GlobalSettings.GetBuildSettingsFromFile();
		Assert.False(GlobalSettings.FreeVersion);
	}

	static List<string> SavedLines()
	{
		List<string> lines = new List<string>();
		// DebugCache prints the cached prefs one line per entry. The sink is swapped only around
		// that call to collect them.
		Debug.Sink = lines.Add;
		IOSDocumentPrefs.DebugCache();
		Debug.Sink = Console.WriteLine;
		return lines;
	}

	[Fact]
	public void ASaveDamagedInTheMiddleLosesOnlyItsBrokenLinesAndTheGameStarts()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 1,0 1,1 2,1 3,1 4,1 4,0");
		Engine.Run(8f);
		Engine.Reset();
		string folder = Application.persistentDataPath, file = Path.Combine(folder, "Gamedata");
		List<string> before = SavedLines();
		string text = File.ReadAllText(file);
		// Exactly one character in the middle of the file is replaced, with 'A' or 'B', whichever
		// differs, so the length is kept.
		int mid = text.Length / 2;
		File.WriteAllText(file, text.Substring(0, mid) + (text[mid] == 'A' ? 'B' : 'A') + text.Substring(mid + 1));

		IOSDocumentPrefs.Load();
		List<string> after = SavedLines();
		// The damaged load must keep at least half the lines and lose at least one, with the first
		// and last lines unchanged.
		Assert.InRange(after.Count, before.Count / 2, before.Count - 1);
		Assert.Equal(before[0], after[0]);
		Assert.Equal(before[before.Count - 1], after[after.Count - 1]);
		// A full start from the damaged folder must reach the main menu within 300 frames.
		GameHost.Start(folder);
		for (int i = 0; i < 300 && GameHost.Visible("Play Button") == null; i++) Engine.Step();
		Assert.NotNull(GameHost.Visible("Play Button"));
		Assert.Empty(Engine.Exceptions);
	}
}
