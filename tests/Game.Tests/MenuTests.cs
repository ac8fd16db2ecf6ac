// J1 start to the main menu; J2 the loading screen; J3 intro and back key; J4/J5 world and level select with
// the free version's locks; J6 menu widgets; J7 buying the full game against the unpaid billing stand-in;
// J8 reset story.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test drives the game through TestGame and GameHost, and every test ends by requiring an
/// empty Engine.Exceptions. xUnit builds a new instance for each test and calls Dispose after it,
/// so the log and the sink redirection last for one test only.
/// </summary>
public class MenuTests : IDisposable
{
	/// <summary>
	/// Every line the game prints through Debug.Sink during this test, in order. Tests check it
	/// with Contains, DoesNotContain or EndsWith.
	/// </summary>
	readonly List<string> log = new List<string>();

	/// <summary>
	/// Debug.Sink is static, so while this instance lives every game log line lands in this test's
	/// list instead of the console.
	/// </summary>
	public MenuTests() { Debug.Sink = line => { log.Add(line); }; }

	/// <summary>
	/// This puts the console sink back. It also empties AndroidJavaObject.Answers, so an answer set
	/// by one test (for example isNetworkConnected = false) is not seen by the next.
	/// </summary>
	public void Dispose() { Debug.Sink = Console.WriteLine; AndroidJavaObject.Answers.Clear(); }

	/// <summary>
	/// n is one-based: World(1) is child 0 of "Worlds". This relies on the children being ordered
	/// as the worlds are numbered.
	/// </summary>
	static WorldButton World(int n) { return GameObject.Find("Worlds").transform.GetChild(n - 1).GetComponent<WorldButton>(); }

	[Fact]
	public void StartShowsTheMainMenuWithWorldTwoLocked()
	{
		TestGame.Start();
		Assert.NotNull(GameHost.Visible("Play Button"));
		// The free version is the state right after Start. The lock checks below depend on it.
		Assert.True(GlobalSettings.FreeVersion);

		GameHost.Click("Play Button");
		Assert.False(GameObject.Find("1. Grasslands Button").GetComponent<WorldButton>().lockLevel);
		Assert.True(GameObject.Find("2. Desert Button").GetComponent<WorldButton>().lockLevel);
		// Clicking a locked world does not open its level select. The world select menu stays up.
		GameHost.Click("2. Desert Button");
		Assert.Null(GameHost.Visible("Desert Level Select"));
		Assert.NotNull(GameHost.Visible("World Select Menu"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J2
	public void LoadingScreenShowsItsBarUntilTheSceneIsIn()
	{
		TestGame.Start();
		// The bar is looked up while it is hidden, since Visible returns null for it here. The
		// reference lets its scale still be read after it hides again.
		GameObject bar = GameObject.Find("LoadingBarGraphic");
		Assert.Null(GameHost.Visible("LoadingBarGraphic"));
		GameHost.Click("Play Button");
		GameHost.Click("1. Grasslands Button");
		UICamera.Click(GameHost.Visible("Level 1-1"));
		float shown = 0f;
		// This samples the bar for at most ten frames, stepping the engine after each sample, and
		// stops as soon as the bar is hidden. It keeps the largest x scale seen, which must be
		// 0.5, while the scale left behind must be back to 0.
		for (int i = 0; i < 10 && GameHost.Visible("LoadingBarGraphic") != null; i++, Engine.Step()) shown = Mathf.Max(shown, bar.transform.localScale.x);
		Assert.Equal(0.5f, shown);
		Assert.Equal(0f, bar.transform.localScale.x);
		Assert.Equal("introScene_3D", KQSceneManager.LoadedLevelName);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<LoadingScreen>());	// the bootstrap's second copy is gone
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J2: the HUD camera stays from a level into the next (its copy goes), goes in the menu and comes with a level
	public void HudCameraIsKeptFromLevelToLevelAndGoesInTheMenu()
	{
		TestGame.Level(3);
		GameObject cam = GameObject.FindGameObjectWithTag("HUDCamera");
		GameHost.Do("drag 0,0 0,1 0,2 0,3");	// the bonus entrance
		// The loop waits up to 300 frames for level ID 83 to become the loaded level after the
		// drag.
		for (int i = 0; i < 300 && KQSceneManager.LoadedLevelID != 83; i++) Engine.Step();
		GameHost.Do("wait 1");
		// The very same HUD camera object must be the only one tagged after the level change, and
		// only one UIRoot may exist.
		Assert.Equal(new[] { cam }, GameObject.FindGameObjectsWithTag("HUDCamera"));
		Assert.Single(GameObject.FindGameObjectsWithTag("UIRoot"));
		GameHost.Click("Pause Button");
		GameHost.Click("Main Menu Button");
		// Once back in the main menu, no HUD camera and no UI root may remain.
		GameHost.Do("wait 2");
		Assert.NotNull(GameHost.Visible("Play Button"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("HUDCamera"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("UIRoot"));
		// Loading a level scene again from the menu must bring exactly one HUD camera back.
		KQSceneManager.LoadScene(4);
		GameHost.Do("wait 2");
		Assert.Single(GameObject.FindGameObjectsWithTag("HUDCamera"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J3
	public void IntroCanBeSkippedAndTheBackKeyWalksBackToTheExitDialog()
	{
		// With false passed, the intro runs. One second in, the play button is still hidden until
		// "Tap To Skip" is clicked.
		TestGame.Start(false);
		Engine.Run(1f);
		Assert.Null(GameHost.Visible("Play Button"));
		GameHost.Click("Tap To Skip");
		Assert.NotNull(GameHost.Visible("Play Button"));

		GameHost.Click("Play Button");
		GameHost.Click("1. Grasslands Button");
		// Each Escape steps back one screen: level select to world select, then to the main menu,
		// then to the exit dialog, which a fourth Escape closes.
		GameHost.Key("Escape");
		Assert.NotNull(GameHost.Visible("World Select Menu"));
		GameHost.Key("Escape");
		Assert.NotNull(GameHost.Visible("Play Button"));
		GameHost.Key("Escape");
		Assert.NotNull(GameHost.Visible("Exit Yes Button"));
		GameHost.Key("Escape");
		Assert.Null(GameHost.Visible("Exit Yes Button"));

		GameHost.Click("Options Button");
		GameHost.Click("Gift Button");
		// The gift button's effect is checked only through the log line Application.OpenURL
		// prints.
		Assert.Contains("[Application.OpenURL] market://details?id=gift", log);
		GameHost.Key("Escape");
		GameHost.Key("Escape");
		GameHost.Click("Exit Yes Button");
		// Confirming the exit dialog must end in a logged KQEntryPoint.Shutdown() call.
		Assert.Contains(log, l => l.EndsWith("KQEntryPoint.Shutdown()"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J4: paid, worlds open by total stars or for 500 gems; free, only a saved flag opens them
	public void WorldsOpenByStarsOrGemsAndTheStripSwipes()
	{
		TestGame.Start();
		// 30 stars are saved before the menu opens. In the free version world 2 stays locked
		// anyway, and its unlock button does not offer a buy button.
		IOSDocumentPrefs.SetInt("TotalStars", 30);
		GameHost.Click("Play Button");
		Assert.True(World(2).lockLevel);
		GameHost.Click("World 2 Unlock Button");
		Assert.Null(GameHost.Visible("Buy World Button"));
		GameHost.Click("World Select Menu - Back Button");

		// After Paid, the same 30 stars now open world 2, show in the "Total Stars" label, and
		// save Light_unlocked as 1.
		TestGame.Paid();
		// 600 coins cover one world at 500. Buying world 3 leaves 600 - 500 = 100, which is too
		// little for world 4. So world 4 stays locked, the coins stay at 100, and the store
		// reminder shows instead of the buy button.
		DR.PlayerCoins = 600;
		GameHost.Click("Play Button");
		Assert.Equal("30", GameHost.Visible("Total Stars").GetComponent<UILabel>().text);
		Assert.False(World(2).lockLevel);
		Assert.Equal(1, IOSDocumentPrefs.GetInt("Light_unlocked"));
		Assert.True(World(3).lockLevel);
		GameHost.Click("World 3 Unlock Button");
		GameHost.Click("Buy World Button");
		Assert.False(World(3).lockLevel);
		Assert.Equal(100, DR.PlayerCoins);
		GameHost.Click("World 4 Unlock Button");
		GameHost.Click("Buy World Button");
		Assert.True(World(4).lockLevel);
		Assert.Equal(100, DR.PlayerCoins);
		Assert.NotNull(GameHost.Visible("Store Button Reminder"));
		Assert.Null(GameHost.Visible("Buy World Button"));

		// a drag on the centred world slides the camera to the next one; a dot pans back
		Transform cam = GameObject.Find("World Camera").transform;
		GameObject first = World(1).gameObject;
		// The press, drag and release are sent as messages straight to the first world's button.
		// UICamera.currentTouch is set only while they are sent.
		UICamera.currentTouch = new UICamera.MouseOrTouch();
		first.SendMessage("OnPress", true);
		// A 30-unit drag to the left must leave the camera at x = 450 two seconds later, with dot
		// 2 lit. Dot 1 then pans back to 0 and turns dot 2 off.
		first.SendMessage("OnDrag", new Vector2(-30f, 0f));
		first.SendMessage("OnPress", false);
		UICamera.currentTouch = null;
		Engine.Run(2f);
		Assert.Equal(450f, cam.localPosition.x, 1);
		Assert.Equal("KQ_HUD_dotOn_00", GameHost.Visible("World Dot 2").GetComponent<UISprite>().spriteName);
		GameHost.Click("World Dot 1");
		Engine.Run(2f);
		Assert.Equal(0f, cam.localPosition.x, 1);
		Assert.Equal("KQ_HUD_dotOff_00", GameHost.Visible("World Dot 2").GetComponent<UISprite>().spriteName);
		GameHost.Drag("1. Grasslands Button 100");	// no world left of world 1: the view stays
		Engine.Run(2f);
		Assert.Equal(0f, cam.localPosition.x, 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LevelNineAsksToUnlockTheGameAndLevelOneLoadsThroughTheIntro()
	{
		TestGame.Start();
		GameHost.Click("Play Button");
		GameHost.Click("1. Grasslands Button");
		// In the free version, level 1-9 opens the unlock-game message instead of loading.
		GameHost.Click("Level 1-9");
		Assert.Equal("MainMenu_UnlockGame", GameHost.Visible("Message Label").GetComponent<UILabel>().text);

		GameHost.Click("Message OK Button");
		// Level 1-1 loads the intro scene first. Skipping it loads level ID 3, whose scene is
		// Box_Level01_03.
		GameHost.Click("Level 1-1");
		Engine.Run(0.5f);
		Assert.Equal("introScene_3D", KQSceneManager.LoadedLevelName);
		GameHost.Click("Skip Intro Button");
		Assert.Equal(3, KQSceneManager.LoadedLevelID);
		Assert.Equal("Box_Level01_03", KQSceneManager.LoadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J5: a bought world opens its sixteen levels; a level loads at its world's offset
	public void BoughtWorldOpensItsLevelsAndLaunchesThemAtItsOffset()
	{
		TestGame.Start();
		TestGame.Paid();
		// Exactly 500 coins, the price of one world, so buying world 2 below empties them.
		DR.PlayerCoins = 500;
		// The "87_1" flag is saved before the menu opens. The bonus star sprites checked after
		// world 2 opens are full for 2-1 and a question mark for 2-2.
		IOSDocumentPrefs.SetString("87_1", "true");
		GameHost.Click("Play Button");
		GameHost.Click("1. Grasslands Button");
		GameHost.Click("Level 1-2");
		Assert.Equal(0, KQSceneManager.LoadedLevelID);	// locked until level 1 is done
		GameHost.Click("Grass Back Button");
		GameHost.Click("World 2 Unlock Button");
		GameHost.Click("Buy World Button");
		GameHost.Click("2. Desert Button");
		// Opening the bought world's level select saves Level_34_unlocked as 1, and level 2-5 then
		// loads the scene Light_Level05_05.
		Assert.Equal(1, IOSDocumentPrefs.GetInt("Level_34_unlocked"));
		Assert.Equal("KQ_HUD_fullStar_00", GameHost.Visible("Bonus Star 2-1").GetComponent<UISprite>().spriteName);
		Assert.Equal("KQ_HUD_question_00", GameHost.Visible("Bonus Star 2-2").GetComponent<UISprite>().spriteName);
		GameHost.Click("Level 2-5");
		Engine.Run(0.5f);
		Assert.Equal("Light_Level05_05", KQSceneManager.LoadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J6
	public void FreeVersionWidgets()
	{
		TestGame.Start();
		// In the free version the options button sits at (0, -220, 0).
		Assert.Equal(new Vector3(0f, -220f, 0f), GameHost.Visible("Options Button").transform.localPosition);
		GameHost.Click("Rate Button");
		// After Rate Now has been pressed once, the rate button no longer opens the rate screen.
		GameHost.Click("Rate Now Button");
		GameHost.Click("Rate Button");
		Assert.Null(GameHost.Visible("Rate Now Button"));	// rated: the rate screen stays shut

		GameHost.Click("Play Button");
		// Opening world select in the free version records WorldMenuFree as the last screen.
		Assert.Equal(ScreenType.WorldMenuFree, OnClick_SetScreenType.LastScreen);
		Assert.Equal("Desert Button", GameHost.Visible("2. Desert Button/Name").GetComponent<UILabel>().text);
		GameHost.Click("Unlock Full Game Button");
		Assert.NotNull(GameHost.Visible("Buy Full Game Button"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J7: the billing stand-in's failure on the host's connected device, then no network; the game stays free
	public void BuyingTheFullGameShowsTheSpinnerThenTheError()
	{
		TestGame.Start();
		GameHost.Click("Unlock Now Button");
		// While the purchase runs, the spinner shows and the paywall back button is hidden.
		GameHost.Click("Buy Full Game Button");
		Assert.NotNull(GameHost.Visible("Loading Spinner"));
		Assert.Null(GameHost.Visible("Paywall Back Button"));
		// The restore click at this point must not start a restore. The log checked below has no
		// restore message.
		GameHost.Click("Restore Purchase Button");	// ignored while the purchase is under way
		Engine.Run(1.2f);
		// After 1.2 s the purchase fails with the Store_PurchaseError message, the spinner is
		// gone, and the back button is back.
		Assert.Equal("Store_PurchaseError", GameHost.Visible("Message Label").GetComponent<UILabel>().text);
		Assert.Null(GameHost.Visible("Loading Spinner"));
		Assert.NotNull(GameHost.Visible("Paywall Back Button"));
		Assert.DoesNotContain("Attempting to restore transactions...", log);

		GameHost.Click("Message OK Button");
		// A restore started after the error also shows the spinner and ends within 1.2 s, and the
		// game stays in the free version.
		GameHost.Click("Restore Purchase Button");
		Assert.NotNull(GameHost.Visible("Loading Spinner"));
		Engine.Run(1.2f);
		Assert.Null(GameHost.Visible("Loading Spinner"));
		Assert.NotNull(GameHost.Visible("Paywall Back Button"));
		Assert.True(GlobalSettings.FreeVersion);

		// With isNetworkConnected answered false, Buy shows Error_NoWiFi at once and never shows
		// the spinner.
		AndroidJavaObject.Answers["isNetworkConnected"] = false;
		GameHost.Click("Buy Full Game Button");
		Assert.Equal("Error_NoWiFi", GameHost.Visible("Message Label").GetComponent<UILabel>().text);
		Assert.Null(GameHost.Visible("Loading Spinner"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J8: progress goes, gems, costumes, inventory and settings stay
	public void ResetStoryClearsProgressOnly()
	{
		TestGame.Start();
		// These are progress keys, which the reset must remove. The music setting, coins,
		// inventory and costume set below must survive it.
		IOSDocumentPrefs.SetString("3_0", "true");
		IOSDocumentPrefs.SetInt("Level_4_unlocked", 1);
		IOSDocumentPrefs.SetInt("TotalStars", 1);
		IOSDocumentPrefs.SetString("Music", "false");
		DR.PlayerCoins = 120;
		DR.AddToInventory(0, 2);
		KaiaCostumeSwap.AddOwnedCostume("Explorer");
		GameHost.Click("Options Button");
		GameHost.Click("Reset Story Button");
		GameHost.Click("Reset Story Yes");
		// After the confirmation the options screen is still up, with its reset button visible.
		Assert.NotNull(GameHost.Visible("Reset Story Button"));
		Assert.False(IOSDocumentPrefs.HasKey("3_0"));
		Assert.Equal(0, DR.TotalCollectedStars);
		Assert.Equal(120, DR.PlayerCoins);
		Assert.Equal(2, DR.Inventory[0]);
		Assert.True(KaiaCostumeSwap.PlayerOwnesCostume("Explorer"));
		Assert.False(AudioManager.music);

		GameHost.Click("Options Menu - Back Button");
		GameHost.Click("Play Button");
		GameHost.Click("1. Grasslands Button");
		// After the reset, level 1-2 is locked again and level 1-1 shows an empty time star.
		Assert.True(GameHost.Visible("Level 1-2").GetComponent<LevelButton>().lockLevel);
		Assert.Equal("KQ_HUD_emptyStar_00", GameHost.Visible("Level 1-1/Stars/Time Star").GetComponent<UISprite>().spriteName);
		Assert.Empty(Engine.Exceptions);
	}
}
