// J1 start to the main menu; J4/J5 the free version's locks in world and level select, and level 1's launch.
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheMainMenuWithWorldTwoLocked()
	{
		TestGame.Start();
		Assert.NotNull(GameHost.Visible("Play Button"));
		Assert.True(GlobalSettings.FreeVersion);

		GameHost.Click("Play Button");
		Assert.False(GameObject.Find("1. Grasslands Button").GetComponent<WorldButton>().lockLevel);
		Assert.True(GameObject.Find("2. Desert Button").GetComponent<WorldButton>().lockLevel);
		GameHost.Click("2. Desert Button");
		Assert.Null(GameHost.Visible("Desert Level Select"));
		Assert.NotNull(GameHost.Visible("World Select Menu"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LevelNineAsksToUnlockTheGameAndLevelOneLoadsThroughTheIntro()
	{
		TestGame.Start();
		GameHost.Click("Play Button");
		GameHost.Click("1. Grasslands Button");
		GameHost.Click("Level 1-9");
		Assert.Equal("MainMenu_UnlockGame", GameHost.Visible("Message Label").GetComponent<UILabel>().text);

		GameHost.Click("Message OK Button");
		GameHost.Click("Level 1-1");
		Engine.Run(0.5f);
		Assert.Equal("introScene_3D", KQSceneManager.LoadedLevelName);
		GameHost.Click("Skip Intro Button");
		Assert.Equal(3, KQSceneManager.LoadedLevelID);
		Assert.Equal("Box_Level01_03", KQSceneManager.LoadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}
}
