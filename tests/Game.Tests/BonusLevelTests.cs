// J20 bonus levels: reached from level 1's bonus entrance in the free version; the tutorial's preview, the
// skip button, the retries a fall costs, and the bonus star.
using UnityEngine;
using Xunit;

public class BonusLevelTests
{
	const string Bonus = "BonusLevel_Bonus01_05";

	static void IntoTheBonusLevel()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 0,1 0,2 0,3");
		for (int i = 0; i < 300 && KQSceneManager.LoadedLevelName != Bonus; i++) Engine.Step();
		GameHost.Do("wait 3");
	}

	static void Tap(int times) { for (int i = 0; i < times; i++) { GameHost.Do("drag 2,2"); GameHost.Do("wait 1"); } }

	static string Retries() { return GameHost.Visible("Retries Label").GetComponent<UILabel>().text; }

	[Fact]
	public void EntranceLeadsToTheBonusLevelWhosePreviewShowsThePathToWalk()
	{
		IntoTheBonusLevel();
		Assert.Equal(83, KQSceneManager.LoadedLevelID);
		Assert.True(AchievementManager.GetAchievement("KQ.Find_Bonus_Level"));
		Assert.Null(GameHost.Visible("Paths Label"));
		Assert.Equal("3", Retries());
		Assert.False(GameObject.Find("Kaia Player").GetComponent<KaiaDrawPathInput>().enabled);

		Tap(3);	// through the tutorial to its preview
		GameHost.Do("wait 0.5");
		Assert.True(GameObject.Find("Floor").transform.GetChild(1).GetComponent<BonusLevelTile>().myRenderer.enabled);
		GameHost.Do("wait 4");
		Assert.Null(GameObject.Find("BonusLevelTrigger"));
		Assert.True(GameObject.Find("Kaia Player").GetComponent<KaiaDrawPathInput>().enabled);
		Tap(1);	// the torch's window for 4 s, then the fourth window, which a tap puts away
		GameHost.Do("wait 4");
		Assert.Equal("Tutorial_Bonus_4", GameHost.Visible("TutorialBonus").transform.Find("Label").GetComponent<UILabel>().text);
		Tap(1);
		Assert.Null(GameHost.Visible("TutorialBonus"));

		GameHost.Do("drag 0,0 0,1 1,1 2,1 2,0 3,0 4,0");
		GameHost.Do("wait 9");
		Assert.Equal("true", IOSDocumentPrefs.GetString("83_1", ""));
		Assert.NotNull(GameHost.Visible("Bonus Star"));
		Assert.Null(GameHost.Visible("Retries Label"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AFallCostsARetryAndTheFourthLeadsBackToTheWorldLevel()
	{
		IntoTheBonusLevel();
		Tap(3);
		GameHost.Do("wait 5");
		Tap(1);
		GameHost.Do("wait 4");
		Tap(1);
		for (int falls = 1; falls <= 4; falls++)
		{
			GameHost.Do("drag 0,0 1,0");	// off the hidden path
			for (int i = 0; i < 150 && GameHost.Visible("Bonus Level Label") == null; i++) Engine.Step();
			if (falls == 4) break;
			Assert.Equal(Bonus, KQSceneManager.LoadedLevelName);
			Assert.Equal((3 - falls).ToString(), Retries());
			Assert.NotNull(GameHost.Visible("Bonus Level Label"));	// seen before: the message, not the tutorial
			GameHost.Do("wait 1");
			GameHost.Click("Skip Preview Button");
			Assert.Null(GameObject.Find("BonusLevelTrigger"));
		}
		Assert.Equal(3, KQSceneManager.LoadedLevelID);
		Assert.Equal(3, GameManager.bonusLevelRetries);
		Assert.Empty(Engine.Exceptions);
	}
}
