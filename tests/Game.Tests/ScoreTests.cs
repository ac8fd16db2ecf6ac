// J23 exit and timer, J24 scoring and unlocks, J25 level-end screen on level 1 (LevelTests plays the first
// three-star run): stars counted once, best time kept, the next world unlocked, par time and paths missed.
using UnityEngine;
using Xunit;
using static Kit;

public class ScoreTests
{
	static string Text(string name) { return GameHost.Visible(name).GetComponent<UILabel>().text; }
	static string Sprite(string name) { return GameHost.Visible(name).GetComponent<UISprite>().spriteName; }

	[Fact]	// J24, J25
	public void SecondRunCountsOnlyItsNewStarAndKeepsTheBestTime()
	{
		TestGame.Level(3);
		IOSDocumentPrefs.SetInt("TotalStars", 28);
		GameHost.Do("drag 0,0 1,0 2,0 3,0 4,0");	// time and path stars, no dog
		GameHost.Do("wait 14");
		Assert.Equal(30, DR.TotalCollectedStars);
		Assert.Equal(2, IOSDocumentPrefs.GetInt("World1Stars", 0));
		Assert.Equal(1, IOSDocumentPrefs.GetInt("Light_unlocked", 0));
		Assert.Equal("Desert", Sprite("World Unlocked Background"));
		Assert.Null(GameHost.Visible("New Star 2"));
		Assert.Null(GameHost.Visible("Perfect"));
		Assert.False(AchievementManager.GetAchievement("KQ.Perfect_Stars"));
		float best = IOSDocumentPrefs.GetFloat("Box_Level01_03_bestTime", -1f);

		KQSceneManager.LoadScene(3);
		GameHost.Do("wait 2");
		GameHost.Do("drag 0,0 1,0 1,1 2,1");
		GameHost.Do("wait 3");
		GameHost.Do("drag 2,1 3,1 4,1 4,0");	// slower, two paths, with the dog
		GameHost.Do("wait 14");
		Assert.Equal(31, DR.TotalCollectedStars);
		Assert.Equal(3, IOSDocumentPrefs.GetInt("World1Stars", 0));
		Assert.Equal(best, IOSDocumentPrefs.GetFloat("Box_Level01_03_bestTime", -1f));
		Assert.Null(GameHost.Visible("New Star 0"));
		Assert.NotNull(GameHost.Visible("New Star 2"));
		Assert.NotNull(GameHost.Visible("Perfect"));
		Assert.Null(GameHost.Visible("World Unlocked"));
		Assert.Equal(new[] { "KQ_HUD_fullStar_00", "KQ_HUD_fullStar_00", "KQ_HUD_emptyStar_00" }, new[] { Sprite("Star 0"), Sprite("Star 1"), Sprite("Star 2") });
		Assert.Equal("2   3", Text("Path Counter"));
		Assert.StartsWith("LevelEnd_BestTime 0:0", Text("Best Time"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J23, J24: the clock runs from the first step; past par time it hides and counts on
	public void OverParTimeAndPathsEarnNoStars()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 1,0");
		Assert.Equal("2:00", Text("Time Label"));
		GameHost.Do("wait 2.5");
		Assert.StartsWith("1:5", Text("Time Label"));
		GameHost.Do("drag 1,0 1,1");
		GameHost.Do("wait 1");
		GameHost.Do("drag 1,1 0,1");
		GameHost.Do("wait 118");
		Assert.False(GameObject.Find("Time Label").GetComponent<UILabel>().enabled);
		GameHost.Do("drag 0,1 0,0 1,0 2,0 3,0 4,0");	// the fourth path, par is three
		GameHost.Do("wait 10");
		Assert.Equal(4, GameManager.Instance.playerPaths);
		for (int star = 0; star < 2; star++) Assert.Equal("", IOSDocumentPrefs.GetString("3_" + star, ""));
		Assert.InRange(IOSDocumentPrefs.GetFloat("Box_Level01_03_bestTime", 0f), 123f, 127f);
		Assert.Equal("4   3", Text("Path Counter"));
		Assert.Null(GameHost.Visible("Par Label"));
		Assert.Equal("0", Text("Score Counter"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J23
	public void TimesShowAsMinutesAndTwoDigitSeconds()
	{
		Assert.Equal("0:00", Util.CalculateTime(0f));
		Assert.Equal("0:09", Util.CalculateTime(9.9f));
		Assert.Equal("2:05", Util.CalculateTime(125.7f));
		Assert.Equal("60:00", Util.CalculateTime(3600f));
	}

	[Fact]	// J25, and issue 4: the level-end timeline activates its objects at their times
	public void TimelineActivatesItsObjectsAtTheirTimes()
	{
		Engine.Reset();
		GameObject[] slots = new GameObject[3];
		AnimationManager timeline = null;
		Engine.Build(() =>
		{
			for (int i = 0; i < 3; i++) Obj("Child", slots[i] = Obj("Slot " + i));
			foreach (GameObject slot in slots) slot.Hidden();
			timeline = Obj("Timeline").Add<AnimationManager>();
			timeline.gameObjectArray = new[] { slots[0], null, slots[1], slots[2] };
			timeline.timeLineArray = new[] { 0.5f, 0f, 1f };
			timeline.setActiveRecursively = new[] { true, false, false };
			timeline.enabled = false;
		});
		timeline.enabled = true;
		Engine.Run(0.4f);
		Assert.False(slots[0].active);
		Engine.Run(0.2f);
		Assert.True(slots[0].active && slots[0].transform.GetChild(0).gameObject.active);
		Assert.True(slots[2].active);	// no time given: at once
		Assert.False(slots[1].active);
		Engine.Run(0.5f);
		Assert.True(slots[1].active);
		Assert.False(slots[1].transform.GetChild(0).gameObject.active);	// not recursively
		Assert.Empty(Engine.Exceptions);
	}
}
