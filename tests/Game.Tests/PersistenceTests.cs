// J41 persistence: IOSDocumentPrefs (encrypted Gamedata) and GlobalSettings (BuildSettings).
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PersistenceTests
{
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

		IOSDocumentPrefs.Load();
		Assert.Equal(1234, IOSDocumentPrefs.GetInt("Gems"));
		Assert.Equal(0.75f, IOSDocumentPrefs.GetFloat("Volume"));
		Assert.Equal("Kaia", IOSDocumentPrefs.GetString("Name"));
		Assert.True(IOSDocumentPrefs.GetBool("Seen"));
		Assert.Equal(7, IOSDocumentPrefs.GetInt("Missing", 7));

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

		GlobalSettings.SetGameUnlocked();
		Assert.False(GlobalSettings.FreeVersion);
		GlobalSettings.GetBuildSettingsFromFile();
		Assert.False(GlobalSettings.FreeVersion);
	}
}
