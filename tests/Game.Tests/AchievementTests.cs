// J36 achievements: AchievementManager set, additive, by condition, by index, persisted, popup; the popup of a
// perfect level 1 and the menu's achievements page.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests drive AchievementManager through its public calls and read the results back with
/// GetAchievement. The last test instead plays a level and opens the menu through GameHost.
/// </summary>
public class AchievementTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. The data path is
	/// pointed at a new GUID-named folder before either Load call, so each test starts from a
	/// folder nothing has written to and sees no other test's progress.
	/// </summary>
	public AchievementTests()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		IOSDocumentPrefs.Load();
		AchievementManager.Load();
		// SupressMessages is static and the popup test sets it to true, so it is put back here.
		AchievementManager.SupressMessages = false;
		// Clears every entry's prefab. The popup test then assigns its own to the two entries it
		// checks.
		foreach (AchievementKVPair a in AchievementManager.achievements) a.prefab = null;
	}

	[Fact]
	public void SetAdditiveAndByIndex()
	{
		Assert.False(AchievementManager.GetAchievement("KQ.Dress_Up"));
		AchievementManager.SetAchievement("KQ.Dress_Up");
		Assert.True(AchievementManager.GetAchievement("KQ.Dress_Up"));
		// Setting an explicit value of 1 also counts as achieved.
		AchievementManager.SetAchievement("KQ.Use_an_Item", 1);
		Assert.True(AchievementManager.GetAchievement("KQ.Use_an_Item"));

		// Nine additive calls leave it unset and the tenth sets it, so this achievement needs ten
		// steps.
		for (int i = 0; i < 9; i++) AchievementManager.SetAchievementAdditive("KQ.Pitfall_Champ");
		Assert.False(AchievementManager.GetAchievement("KQ.Pitfall_Champ"));
		AchievementManager.SetAchievementAdditive("KQ.Pitfall_Champ");
		Assert.True(AchievementManager.GetAchievement("KQ.Pitfall_Champ"));

		// The indexed form takes a count: 47 stays below this achievement's threshold and 48 meets
		// it.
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
		// Three of the four bonus-level conditions, 83 to 85, leave it unset. The fourth, 86,
		// completes it.
		foreach (string id in new[] { "83", "84", "85" })
			AchievementManager.SetAchievementCondition("KQ.Grasslands_Bonus_Levels", id + "_Complete");
		Assert.False(AchievementManager.GetAchievement("KQ.Grasslands_Bonus_Levels"));
		AchievementManager.SetAchievementCondition("KQ.Grasslands_Bonus_Levels", "86_Complete");
		Assert.True(AchievementManager.GetAchievement("KQ.Grasslands_Bonus_Levels"));

		// Slots 0 to 7 are not enough; slot 8, the ninth, completes it.
		for (int slot = 0; slot < 8; slot++) AchievementManager.SetAchievementCondition("KQ.Item_Master", slot);
		Assert.False(AchievementManager.GetAchievement("KQ.Item_Master"));
		AchievementManager.SetAchievementCondition("KQ.Item_Master", 8);
		Assert.True(AchievementManager.GetAchievement("KQ.Item_Master"));
	}

	[Fact]
	public void SurviveALoadFromDisk()
	{
		// One step of each kind of progress is written before the reload. The checks below can
		// then tell whether a single set, a partial count and a partial condition list survive.
		AchievementManager.SetAchievement("KQ.High_Roller");
		AchievementManager.SetAchievementAdditive("KQ.Treasure_Hunter");
		AchievementManager.SetAchievementCondition("KQ.Item_Master", 0);

		// Both stores reload from the same folder. The additive count resumes at one, so nine more
		// reach ten. Slot 0 is kept, so slots 1 to 8 finish Item_Master.
		IOSDocumentPrefs.Load();
		AchievementManager.Load();
		Assert.True(AchievementManager.GetAchievement("KQ.High_Roller"));
		for (int i = 0; i < 9; i++) AchievementManager.SetAchievementAdditive("KQ.Treasure_Hunter");
		Assert.True(AchievementManager.GetAchievement("KQ.Treasure_Hunter"));
		for (int slot = 1; slot < 9; slot++) AchievementManager.SetAchievementCondition("KQ.Item_Master", slot);
		Assert.True(AchievementManager.GetAchievement("KQ.Item_Master"));

		// Wiping the prefs and reloading drops the achievement, which shows that the state came
		// from the prefs and not from memory.
		IOSDocumentPrefs.DeleteAll();
		AchievementManager.Load();
		Assert.False(AchievementManager.GetAchievement("KQ.High_Roller"));
	}

	[Fact]
	public void PopupOnBecomingAchievedUnlessSuppressed()
	{
		// Copies of this prefab get Unity's "(Clone)" suffix, which is the name Find looks for
		// below.
		GameObject popup = Engine.Asset(() => new GameObject("Popup"));
		AchievementManager.achievements[13].prefab = popup;	// KQ.Perfect_Stars
		AchievementManager.achievements[14].prefab = popup;	// KQ.Quest_Complete

		AchievementManager.SupressMessages = true;
		AchievementManager.SetAchievement("KQ.Perfect_Stars");
		Assert.Null(GameObject.Find("Popup(Clone)"));

		AchievementManager.SupressMessages = false;
		// With messages on, setting it again still makes no popup because it is already achieved.
		// Only a change from unset to set shows one, as Quest_Complete then proves.
		AchievementManager.SetAchievement("KQ.Perfect_Stars");
		Assert.Null(GameObject.Find("Popup(Clone)"));
		AchievementManager.SetAchievement("KQ.Quest_Complete");
		Assert.NotNull(GameObject.Find("Popup(Clone)"));
	}

	[Fact]
	public void PerfectLevelPopsUpItsAchievementOnceAndThePageShowsTheTrophy()
	{
		// The drawn route completes level 3 and earns Perfect_Stars. Its popup, named for entry
		// 14, is up after 3.5 s and is gone 3 s later.
		TestGame.Level(3);
		GameHost.Do("drag 0,0 1,0 1,1 2,1 3,1 4,1 4,0");
		Engine.Run(3.5f);
		GameObject popup = GameHost.Visible("14 KQ.Perfect_Stars(Clone)");
		Assert.Equal("Perfect Stars", popup.transform.Find("Label").GetComponent<UILabel>().text);
		UISprite trophy = popup.transform.Find("Achievement sprite").GetComponent<UISprite>();
		Assert.Equal("KQ_HUD_trophyYes_00", trophy.spriteName);
		Assert.NotNull(trophy.atlas);
		Engine.Run(3f);
		Assert.Null(GameObject.Find("14 KQ.Perfect_Stars(Clone)"));

		// Finishing the same level again makes no second popup, since the achievement is already
		// held.
		KQSceneManager.LoadScene(3);
		Engine.Run(2.5f);
		GameHost.Do("drag 0,0 1,0 1,1 2,1 3,1 4,1 4,0");
		Engine.Run(3.5f);
		Assert.True(GameManager.Instance.playerCompletedLevel);
		Assert.Null(GameObject.Find("14 KQ.Perfect_Stars(Clone)"));

		// On the menu's achievements page, the held trophy uses the Yes sprite and the unheld
		// Quest_Complete the No sprite.
		KQSceneManager.LoadScene(0);
		Engine.Run(3f);
		GameHost.Click("Achievements Button");
		Assert.Equal("KQ_HUD_trophyYes_00", GameHost.Visible("14 KQ.Perfect_Stars/Achievement sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("KQ_HUD_trophyNo_00", GameHost.Visible("15 KQ.Quest_Complete/Achievement sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("Quest Complete", GameHost.Visible("15 KQ.Quest_Complete/Label").GetComponent<UILabel>().text);
		Assert.Empty(Engine.Exceptions);
	}
}
