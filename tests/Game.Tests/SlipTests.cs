// Issue 5: the slips in the first commit that gave wrong results, each through the script that had it.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Kit;

/// <summary>
/// Every test starts from a reset world with its own empty folder under the temp path. Because
/// IOSDocumentPrefs and DR load from that folder, no saved value carries over from another test.
/// </summary>
public class SlipTests : IDisposable
{
	/// <summary>
	/// The text form of a one-unit step along +x, used as each tutorial move in GhostAtStep.
	/// </summary>
	const string Right = "(1.0, 0.0, 0.0)";

	public SlipTests()
	{
		Engine.Reset();
		// Format "N" gives 32 hex digits with no hyphens, so each test gets a folder name of its
		// own.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		IOSDocumentPrefs.Load();
		DR.Load();
	}

	/// <summary>
	/// Dispose runs after each test. A test therefore also fails if any script threw during it,
	/// even when all its asserts passed.
	/// </summary>
	public void Dispose() { Assert.Empty(Engine.Exceptions); }

	// A level loaded as the game loads it (KQSceneManager, GameManager); build makes the "InGame" scene GameManager adds.
	static void Level(Action build)
	{
		Engine.RegisterScene("KaiasQuest", () => Obj("KQSceneManager").Add<KQSceneManager>());
		Engine.RegisterScene("Box_Edges_08", () => Obj("GameManager").Add<GameManager>());
		Engine.RegisterScene("InGame", build);
		// This goes through KaiasQuest, then Box_Edges_08, then InGame. Running one second gives
		// those chained loads time to finish before the test looks at the scene.
		KQSceneManager.LoadScene("Box_Edges_08");
		Engine.Run(1f);
	}

	// The level camera with what it finds: the exit, the player, CamTarget and the extents.
	static ScrollCameraScript LevelCamera(bool camTarget = true)
	{
		// The exit is at z 6 and CamTarget at (3, 0, 2). The fixed camera is expected over
		// CamTarget when it exists, and over Kaia at the origin when camTarget is false.
		Obj("Exit", z: 6).Tagged("Exit");
		Obj("Kaia Player").Tagged("Player");
		if (camTarget) Obj("CamTarget", x: 3, z: 2);
		foreach (string side in new[] { "Left", "Right", "Up", "Down" }) Obj("CamExtent" + side);
		return Cam("Main Camera", true).gameObject.Add<ScrollCameraScript>();
	}

	static KaiaDrawPathInput Player()
	{
		GameObject kaia = Obj("Kaia Player").Tagged("Player");
		kaia.Add<AudioSource>();
		KaiaDrawPathInput draw = kaia.Add<KaiaDrawPathInput>();
		draw.KaiaController = kaia.Add<KaiaSimpleMoveController>();
		// moveTile is made as an asset rather than a scene object.
		draw.moveTile = Engine.Asset(() => new GameObject("Move Tile"));
		draw.MovementHalo = Obj("Movement Halo", kaia);
		return draw;
	}

	static GameObject PauseButton(GameObject parent, GameObject menu, bool opens)
	{
		// Both kinds of button set pauseGame. The opening button only activates the menu, and the
		// closing one only deactivates it. Each leaves its other array empty rather than null.
		GameObject button = Button(parent, opens ? "Pause Button" : "Resume Button");
		UIButtonActivateObject activate = button.Add<UIButtonActivateObject>();
		activate.pauseGame = true;
		activate.objectToActivateArray = opens ? new[] { menu } : new GameObject[0];
		activate.objectToDeactivateArray = opens ? new GameObject[0] : new[] { menu };
		return button;
	}

	[Fact]	// J30: DR publishes Gems; CoinCounter listens for Coins
	public void GemCounterFollowsTheTotal()
	{
		UILabel label = null;
		Engine.Build(() => { label = Label(Obj("HUD"), "Gems"); label.gameObject.Add<CoinCounter>(); });
		Engine.Run(0.1f);
		// The counter is given two seconds to take up the new total of 40.
		DR.PlayerCoins += 40;
		Engine.Run(2f);
		Assert.Equal("40", label.text);
	}

	[Fact]	// J10: the HUD sets Centered; ScrollCameraScript acts on FixedPan
	public void HudCameraToggleCentresTheCamera()
	{
		ScrollCameraScript cam = null;
		InGameHUD hud = null;
		Engine.Build(() =>
		{
			cam = LevelCamera();
			hud = Obj("HUDController").Add<InGameHUD>();
			hud.inventory = Obj("Inventory", hud.gameObject);
			hud.inventoryAni = hud.inventory.Add<AnimateNGUI>();
			hud.storeLabel = Label(hud.gameObject, "Store Label");
			hud.itemButton = Obj("Item Button", hud.gameObject).Add<UIImageButton>();
			hud.itemButton.target = Sprite(hud.itemButton.gameObject, "Item", "item");
			hud.cameraButton = Button(hud.gameObject, "Camera Button", hud.gameObject, "ToggleCamera");
			Obj("LockIcon", hud.cameraButton);
		});
		// The click reaches InGameHUD.ToggleCamera. After six seconds the camera is expected at
		// CamTarget's x and z with a field of view of 80.
		hud.cameraButton.SendMessage("OnClick");
		Engine.Run(6f);
		Assert.Equal(80f, cam.camera.fov);
		Assert.Equal(new Vector3(3f, cam.cameraHeight, 2f), cam.transform.position);
	}

	[Fact]	// J10: with no CamTarget in the scene, the fixed camera goes over Kaia
	public void FixedCameraWithoutCamTargetGoesOverKaia()
	{
		ScrollCameraScript cam = null;
		Engine.Build(() => cam = LevelCamera(false));
		cam.CurrentMode = CameraMode.FixedPan;
		Engine.Run(6f);
		Assert.Equal(new Vector3(0f, cam.cameraHeight, 0f), cam.transform.position);
	}

	[Fact]	// J37
	public void TutorialGhostWalksItsPath()
	{
		// Step 0 starts at the origin and runs up to break point 2. Two Right moves leave the
		// ghost at x = 2.
		Assert.Equal(2f, GhostAtStep(0).transform.position.x, 3);
	}

	[Fact]	// J37: a later step's ghost is put at its start and walks on from the break point before
	public void TutorialGhostOfALaterStepWalksOnFromTheBreakPointBefore()
	{
		// Step 1 is placed at its start (2, 0, 0) and walks moves 2 and 3 up to break point 4, so
		// it ends at x = 4.
		Assert.Equal(4f, GhostAtStep(1).transform.position.x, 3);
	}

	static GameObject GhostAtStep(int step)
	{
		Tutorial tutorial = null;
		GameObject ghost = null;
		Level(() =>
		{
			ghost = Obj("Ghost Kaia").Tagged("Ghost Kaia");
			GameObject geo = Obj("Kaia_Geo", Obj("Main_Node", Obj("Kaia", ghost)));
			Obj("KaiaBody", geo).Add<SkinnedMeshRenderer>();
			Obj("KaiaFace", geo).Add<SkinnedMeshRenderer>();
			TutorialPath path = Obj("TutorialPath").Add<TutorialPath>();
			path.initialized = true;
			path.ghostKaia = ghost;
			path.moveScript = ghost.Add<GhostSimpleMoveController>();
			path.moveScript.SimpleMover = ghost.Add<KaiaSimpleMoveCharacter>();
			path.moveListString = new[] { Right, Right, Right, Right };
			// breakPointArray is assigned by index, so TutorialPath must already hold an array
			// with at least two entries.
			path.breakPointArray[0] = 2;
			path.breakPointArray[1] = 4;
			path.startPositionArray = new[] { Vector3.zero, new Vector3(2f, 0f, 0f) };
			tutorial = Obj("Tutorial").Add<Tutorial>();
			tutorial.tutorialPath = path;
			tutorial.tutorialHandArray = tutorial.tutorialImageWidgetArray = new GameObject[0];
		});
		// The step is chosen after the scene is built and before ActivateGhost. ActivateGhost uses
		// it to pick the start position and the break-point span.
		tutorial.tutorialIndex = step;
		tutorial.SendMessage("ActivateGhost");
		Engine.Run(3f);
		return ghost;
	}

	[Fact]	// J37: a hand that plays once sweeps again from its first point when shown again
	public void TutorialHandThatPlaysOnceSweepsAgainWhenShownAgain()
	{
		TutorialHandAnimation hand = null;
		Engine.Build(() =>
		{
			hand = Obj("Tutorial Hand").Add<TutorialHandAnimation>();
			hand.loop = false;
			hand.positionArray = new[] { Vector3.zero, new Vector3(3f, 0f, 0f) };
		});
		Engine.Run(2f);
		// With loop off, the hand switches itself off after one sweep from x 0 to x 3.
		Assert.False(hand.enabled);
		hand.enabled = true;
		Engine.Run(0.5f);
		// Halfway between the points, not parked at x 3. This shows that re-enabling restarted the
		// sweep from the first point.
		Assert.InRange(hand.transform.position.x, 0.1f, 2.9f);
	}

	[Fact]	// J39: a sound toggle drawn by its sprite alone shows the saved state
	public void SoundToggleWithoutImageButtonShowsTheSavedState()
	{
		// With Music off and SFX on, the toggle is expected to show the on sprite at build, even
		// though it starts with the off sprite and has no UIImageButton.
		IOSDocumentPrefs.SetString("Music", "False");
		IOSDocumentPrefs.SetString("SFX", "True");
		UISprite sprite = null;
		Engine.Build(() =>
		{
			GameObject toggle = Obj("Sound Toggle");
			sprite = Sprite(toggle, "Background", "KQ_HUD_soundOff_00");
			ToggleButtonMultiple both = toggle.Add<ToggleButtonMultiple>();
			both.playerPrefsNameArray = new[] { "Music", "SFX" };
			both.spriteNameArray = new[] { "KQ_HUD_soundOff_00", "KQ_HUD_soundOn_00" };
		});
		Assert.Equal("KQ_HUD_soundOn_00", sprite.spriteName);
	}

	[Fact]	// J5: GameManager saves star 0 time, 1 path, 2 animal
	public void LevelSelectStarsInTheirOwnPlaces()
	{
		// The save key is the level id plus WorldButton.WorldOffset, then "_" and the star index.
		// Only star 0 is saved, so only the time sprite should be full.
		IOSDocumentPrefs.SetString((4 + WorldButton.WorldOffset) + "_0", "true");
		UISprite[] stars = new UISprite[3];
		Engine.Build(() =>
		{
			GameObject button = Obj("Level 4");
			button.Add<UIImageButton>();
			button.Add<UIButtonSound>();
			Label(button, "Label");
			button.Add<LevelButton>().levelID = 4;
			GameObject counter = Obj("Stars", button);
			stars[0] = Sprite(counter, "Time Star", "");
			stars[1] = Sprite(counter, "Path Star", "");
			stars[2] = Sprite(counter, "Item Star", "");
			counter.Add<LevelStarCounter>();
		});
		Assert.Equal(new[] { "KQ_HUD_fullStar_00", "KQ_HUD_emptyStar_00", "KQ_HUD_emptyStar_00" }, Array.ConvertAll(stars, s => s.spriteName));
	}

	[Fact]	// J36
	public void AchievementRowShowsItsName()
	{
		UILabel label = null;
		Engine.Build(() =>
		{
			// The expected label "Perfect Stars" comes from this object name. The "03 " prefix,
			// the "KQ." part and "(Clone)" are dropped, and the underscore becomes a space.
			GameObject row = Obj("03 KQ.Perfect_Stars(Clone)");
			label = Label(row, "Label", "Achievement");
			Sprite(row, "Achievement sprite", "");
			row.Add<AchievementChecker>();
		});
		Assert.Equal("Perfect Stars", label.text);
	}

	[Fact]	// J25: within par (0 of 8 paths), animal not rescued
	public void ParLabelShowsWithinParWithoutTheAnimal()
	{
		GameObject[] slots = new GameObject[12];
		LevelEndStarAnimation stars = null;
		Level(() =>
		{
			GameObject menu = Obj("End Game Menu");
			for (int i = 0; i < slots.Length; i++) slots[i] = Obj("Slot " + i, menu).Hidden();
			stars = Obj("Star Animation", menu).Add<LevelEndStarAnimation>();
			// The component gets its own copy of the array, so slots keeps the original references
			// for the assert.
			stars.gameObjectArray = (GameObject[])slots.Clone();
			stars.tempGameObjectArray = new GameObject[3];
			// All times are zero and no slot activates recursively, so by 0.5 seconds slot 10 is
			// expected to be on.
			stars.timeLineArray = new float[12];
			stars.setActiveRecursively = new bool[12];
		});
		stars.gameObject.active = true;
		Engine.Run(0.5f);
		Assert.True(slots[10].active);
	}

	[Fact]	// J26
	public void UndoKeepsTheSnapshotLimit()
	{
		Level(() => LevelCamera());
		for (int i = 0; i < 100; i++) UndoManager.SaveUndoSnapshot();
		int undos = 0;
		for (; UndoManager.CanUndo(); undos++) UndoManager.Undo();
		// A hundred saves allow only 99 undos. The loop counts undos until CanUndo turns false.
		Assert.Equal(99, undos);
	}

	[Fact]	// J39: the drawing sounds take the SFX volume at level start
	public void SfxVolumeDefaultsWhenOnlyMusicVolumeIsSaved()
	{
		IOSDocumentPrefs.SetFloat("MusicVolume", 0.4f);
		KaiaDrawPathInput draw = null;
		Level(() => draw = Player());
		// Only MusicVolume is saved, at 0.4. The drawing sound is still expected at 0.7, so the
		// SFX volume does not take the music value.
		Assert.Equal(0.7f, draw.audio.volume, 3);
	}

	[Fact]	// J34: the gem total the well reports when skipping
	public void WishingWellReadsTheSavedGems()
	{
		// The coins are set before the well is built. The well is expected to read 40 within 0.1
		// seconds.
		DR.PlayerCoins = 40;
		WishingWell well = null;
		Engine.Build(() => well = Obj("WishingWell").Add<WishingWell>());
		Engine.Run(0.1f);
		Assert.Equal(40, well.playerCoins);
	}

	[Fact]	// J10: LevelObjectState and the tutorials send ShowActivatedObject to the camera
	public void DragCameraPansToAnActivatedObject()
	{
		CameraPanOnDrag cam = null;
		GameObject box = null;
		Engine.Build(() =>
		{
			Player();
			cam = Cam("Main Camera", true).gameObject.Add<CameraPanOnDrag>();
			// A short smoothing time lets the pan settle well inside the three seconds the test
			// runs.
			cam.SmoothTime = 0.2f;
			box = Obj("Box", x: 4, z: 6);
		});
		Engine.Run(0.1f);
		Camera.main.SendMessage("ShowActivatedObject", box);
		Engine.Run(3f);
		Assert.True(Vector3.Distance(new Vector3(5.5f, cam.cameraHeight, 3f), cam.transform.position) < 0.01f);
	}

	[Fact]	// J27
	public void PauseMenuStopsTheTimerUntilItCloses()
	{
		UILabel timer = null;
		GameObject open = null, close = null;
		Level(() =>
		{
			GameObject hud = Obj("HUD");
			timer = Label(hud, "Timer");
			timer.gameObject.Add<TimeCounter>();
			GameObject menu = Obj("Pause Menu", hud);
			open = PauseButton(hud, menu, true);
			close = PauseButton(menu, menu, false);
			menu.Hidden();
		});
		// The timer does not count until a player move is published.
		EventPublisher.OnPlayerMove();	// Kaia's first step starts the clock
		Engine.Run(1.5f);
		string shown = timer.text;
		open.SendMessage("OnClick");
		Engine.Run(3f);
		// While the menu is open the game is paused, so three seconds pass with the shown time
		// unchanged.
		Assert.Equal(shown, timer.text);
		close.SendMessage("OnClick");
		Engine.Run(1.5f);
		Assert.NotEqual(shown, timer.text);

		timer.GetComponent<TimeCounter>().enabled = false;	// switched off, it no longer hears a level start
		shown = timer.text;
		// A level start would reach an enabled TimeCounter. Disabled, it is expected to leave the
		// label as it was.
		EventPublisher.OnLevelStart(null, "Box_Edges_08", LevelType.Box, 3, 90f);
		Assert.Equal(shown, timer.text);
	}
}
