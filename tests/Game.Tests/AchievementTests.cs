// J36 achievements: AchievementManager set, additive, by condition, by index, persisted, popup.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	public AchievementTests()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		IOSDocumentPrefs.Load();
		AchievementManager.Load();
		AchievementManager.SupressMessages = false;
		foreach (AchievementKVPair a in AchievementManager.achievements) a.prefab = null;
	}

	[Fact]
	public void SetAdditiveAndByIndex()
	{
		Assert.False(AchievementManager.GetAchievement("KQ.Dress_Up"));
		AchievementManager.SetAchievement("KQ.Dress_Up");
		Assert.True(AchievementManager.GetAchievement("KQ.Dress_Up"));
		AchievementManager.SetAchievement("KQ.Use_an_Item", 1);
		Assert.True(AchievementManager.GetAchievement("KQ.Use_an_Item"));

		for (int i = 0; i < 9; i++) AchievementManager.SetAchievementAdditive("KQ.Pitfall_Champ");
		Assert.False(AchievementManager.GetAchievement("KQ.Pitfall_Champ"));
		AchievementManager.SetAchievementAdditive("KQ.Pitfall_Champ");
		Assert.True(AchievementManager.GetAchievement("KQ.Pitfall_Champ"));

		AchievementManager.SetAchievement(8, 47);	// world 2 stars
		Assert.False(AchievementManager.GetAchievement("KQ.Desert_of_Light_Stars"));
		AchievementManager.SetAchievement(8, 48);
		Assert.True(AchievementManager.GetAchievement("KQ.Desert_of_Light_Stars"));
		AchievementManager.SetAchievement(12, 260);
		Assert.True(AchievementManager.GetAchievement("KQ.All_Stars"));
	}

	[Fact]
	public void ConditionsByKeyAndByIndex()
	{
		foreach (string id in new[] { "83", "84", "85" })
			AchievementManager.SetAchievementCondition("KQ.Grasslands_Bonus_Levels", id + "_Complete");
		Assert.False(AchievementManager.GetAchievement("KQ.Grasslands_Bonus_Levels"));
		AchievementManager.SetAchievementCondition("KQ.Grasslands_Bonus_Levels", "86_Complete");
		Assert.True(AchievementManager.GetAchievement("KQ.Grasslands_Bonus_Levels"));

		for (int slot = 0; slot < 8; slot++) AchievementManager.SetAchievementCondition("KQ.Item_Master", slot);
		Assert.False(AchievementManager.GetAchievement("KQ.Item_Master"));
		AchievementManager.SetAchievementCondition("KQ.Item_Master", 8);
		Assert.True(AchievementManager.GetAchievement("KQ.Item_Master"));
	}

	[Fact]
	public void SurviveALoadFromDisk()
	{
		AchievementManager.SetAchievement("KQ.High_Roller");
		AchievementManager.SetAchievementAdditive("KQ.Treasure_Hunter");
		AchievementManager.SetAchievementCondition("KQ.Item_Master", 0);

		IOSDocumentPrefs.Load();
		AchievementManager.Load();
		Assert.True(AchievementManager.GetAchievement("KQ.High_Roller"));
		for (int i = 0; i < 9; i++) AchievementManager.SetAchievementAdditive("KQ.Treasure_Hunter");
		Assert.True(AchievementManager.GetAchievement("KQ.Treasure_Hunter"));
		for (int slot = 1; slot < 9; slot++) AchievementManager.SetAchievementCondition("KQ.Item_Master", slot);
		Assert.True(AchievementManager.GetAchievement("KQ.Item_Master"));

		IOSDocumentPrefs.DeleteAll();
		AchievementManager.Load();
		Assert.False(AchievementManager.GetAchievement("KQ.High_Roller"));
	}

	[Fact]
	public void PopupOnBecomingAchievedUnlessSuppressed()
	{
		GameObject popup = Engine.Asset(() => new GameObject("Popup"));
		AchievementManager.achievements[13].prefab = popup;	// KQ.Perfect_Stars
		AchievementManager.achievements[14].prefab = popup;	// KQ.Quest_Complete

		AchievementManager.SupressMessages = true;
		AchievementManager.SetAchievement("KQ.Perfect_Stars");
		Assert.Null(GameObject.Find("Popup(Clone)"));

		AchievementManager.SupressMessages = false;
		AchievementManager.SetAchievement("KQ.Perfect_Stars");
		Assert.Null(GameObject.Find("Popup(Clone)"));
		AchievementManager.SetAchievement("KQ.Quest_Complete");
		Assert.NotNull(GameObject.Find("Popup(Clone)"));
	}
}
