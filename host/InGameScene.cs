// "InGame": the HUD every level loads additively (GameManager.InitializeLevel). Pop-ups that listen for
// HUDLoaded wake before the HUDController, whose Awake sends it; windows are UIPanels that stay active and
// are shown by enabling the panel (WindowManager). Level loads from buttons go through an inactive loader
// object (OnEnable_DeactivateAfterDelay + OnDisable_LoadLevel) that the button activates.
using UnityEngine;
using static Kit;
using static LevelKit;

public static class InGameScene
{
	public static void Build()
	{
		// far above the level, so that its button colliders stay out of the level's raycasts
		GameObject root = Obj("UI Root", null, 0f, 1000f).Tagged("UIRoot");
		// the HUD camera is kept from a level to the next, whose own copy goes (and pops the loading screen), and
		// goes where the loaded id is no level (GUIDestroyer). The UI Root is not kept: the level code wants a
		// fresh HUD each level (GameManager hides its TutorialBonus in world levels, Tutorials hang under it).
		GameObject hudCam = Cam("HUD Camera", false).gameObject.Tagged("HUDCamera");
		hudCam.Add<DontDestroy>();
		hudCam.Add<DestroyIfDuplicate>();
		hudCam.Add<GUIDestroyer>();
		GameObject centre = Obj("UI Anchor Centre", root), topRight = null;
		foreach (string anchor in new[] { "Bottom Left", "Top", "Top Left", "Top Right", "Bottom Right" })
			topRight = Obj("UI Anchor " + anchor, root);
		GameObject windows = Obj("WindowManager", root);
		windows.Add<WindowManager>().CurrentWindow = new WindowManager.Window(null, 0f, false);
		Cam("Camera", false, windows);

		// windows that hook HUDLoaded
		Window(centre, "Input Error Message", "Tutorial_DrawFromKaia").Add<OnMoveTestEvent_ShowErrorMessage>();
		Window(centre, "Tutorial Torch Message", "Tutorial_Torch").Add<OnEnable_AddToWindowManager>();
		GameObject bonusMessage = Obj("Bonus Level Message", centre);
		Label(bonusMessage, "Bonus Level Label", key: "Bonus_Message").gameObject.Add<OnEnable_DeactivateAfterDelay>().delay = 3f;
		bonusMessage.transform.GetChild(0).gameObject.Hidden();
		GameObject tutorialBonus = BonusTutorial(centre);

		GameObject hudController = Obj("HUDController", root);
		InGameHUD hud = hudController.Add<InGameHUD>();
		hud.myAudioSource = hudController.Add<AudioSource>();
		hud.itemScript = hudController.Add<Items>();

		// the HUD proper
		hud.HUD = Obj("HUD", root).Tagged("HUD");
		hud.pathsObject = Obj("Paths", hud.HUD);
		hud.pathsLabel = Label(hud.pathsObject, "Paths Label", "0");
		hud.parPathsLabel = Label(hud.pathsObject, "Par Paths Label", "0");
		hud.levelNameLabel = Label(hud.HUD, "Level Name Label");
		Label(hud.HUD, "Level Title", key: "").gameObject.Add<LevelNameDisplay>();
		Label(hud.HUD, "Time Label", "0:00").gameObject.Add<TimeCounter>();
		UILabel coins = Label(hud.HUD, "Coin Counter", "0");
		coins.gameObject.Add<CoinCounter>().uiSprite = Sprite(coins.gameObject, "Coin Background", "KQ_HUD_itemsNumberContainer_00");
		hud.movesLabel = Obj("Moves Left", hud.HUD);
		MoveTracker moves = hud.movesLabel.Add<MoveTracker>();
		moves.baseTexture = new Texture2D(64, 64);
		moves.Font27 = moves.Font54 = moves.Font60 = moves.Font120 = new Font();

		// the item buttons stay outside the HUD, which bonus levels hide: the torch is used there
		GameObject itemButton = Button(root, "Item Button", hudController, "UseItem");
		hud.itemButton = itemButton.Add<UIImageButton>();
		hud.itemButton.target = Sprite(itemButton, "Item Sprite", "KQ_HUD_BossBattle_00");
		hud.inventoryAni = hud.itemButton.target.gameObject.Add<AnimateNGUI>();
		hud.inventory = Obj("Inventory", itemButton);
		hud.inventoryLabelBg = Sprite(hud.inventory, "Inventory Background", "KQ_HUD_itemsNumberContainer_00").transform;
		hud.inventoryLabel = Label(hud.inventory, "Inventory Label", "0");
		Button(root, "Next Item Button", hudController, "NextItem");
		Button(root, "Previous Item Button", hudController, "PreviousItem");
		// a sprite for each of the nine items (InGameHUD.itemTypes)
		hud.items = new[] { "KQ_HUD_shovel_00", "KQ_HUD_shovelGold_00", "KQ_HUD_bomb_00", "KQ_HUD_torch_00", "KQ_HUD_gemFinder_00", "KQ_HUD_path1_00", "KQ_HUD_pathSpeed_00", "KQ_HUD_puppyPath_00", "KQ_HUD_optimumPath_00" };
		hud.storeLabel = Label(hud.HUD, "Store Label", key: "HUD_Store");
		Button(hud.HUD, "Store Button", hudController, "LoadStore");
		hud.storeMessage = Label(hud.HUD, "Store Message", key: "HUD_NoItems").gameObject;
		hud.storeMessage.Add<OnEnable_DeactivateAfterDelay>().delay = 2f;
		hud.storeMessage.Hidden();
		// shown once there is something to undo
		hud.undoButton = Button(hud.HUD, "Undo Button", hudController, "Undo").Hidden();
		hud.cameraButton = Button(hud.HUD, "Camera Button", hudController, "ToggleCamera");
		Sprite(hud.cameraButton, "LockIcon", "KQ_HUD_lock_00");
		hud.itemDescManager = Obj("Item Description", centre).Add<ItemDescDisplay>();
		hud.itemDescManager.GenericItemDesc = Engine.Asset(() =>
		{
			GameObject desc = Obj("Item Description Window");
			desc.Add<UIPanel>();
			Label(desc, "Title", key: "Shovel_Name");
			Label(desc, "Description", key: "Reminder_Shovel");
			Sprite(Obj("Icon", desc), "Sprite", "KQ_HUD_shovel_00");
			return desc;
		});

		// the bonus level HUD: its root stays active so GameManager finds it by tag
		GameObject bonusHud = Obj("Bonus Level HUD", root).Tagged("BonusLevelHUD");
		hud.retriesObject = Obj("Retries", bonusHud);
		hud.retriesLabel = Label(hud.retriesObject, "Retries Label", "3");
		hud.parRetriesLabel = Label(hud.retriesObject, "Par Retries Label", "3");
		hud.skipPreviewButton = Button(bonusHud, "Skip Preview Button");
		hud.skipPreviewButton.Add<OnClick_StopPreview>();
		hud.retriesObject.Hidden();
		hud.skipPreviewButton.Hidden();
		// the bonus level's own timer: the one in the HUD goes off with it, and the timer starts FinishLevel
		Label(bonusHud, "Bonus Time Label", "0:00").gameObject.Add<TimeCounter>().gameObject.Hidden();
		tutorialBonus.GetComponent<TutorialBonus>().skipPreviewButton = hud.skipPreviewButton;

		// coins and items found by digging rise from here (CoinPickup)
		hud.coinPickup = Obj("Coin Pickup", centre);
		CoinPickup pickup = hud.coinPickup.Add<CoinPickup>();
		Sfx<PlayVO>(hud.coinPickup, 1).randomize = false;
		pickup.container = Obj("Pickup Container", hud.coinPickup);
		pickup.container.Add<TweenPosition>();
		pickup.itemPickupTexture = Sprite(pickup.container, "Pickup Icon", "KQ_HUD_coins_00");
		pickup.background = Sprite(pickup.container, "Pickup Background", "KQ_HUD_paleBoxLarge_00");
		pickup.pickUpLabel = Label(Obj("Coin Counter", pickup.container), "Pickup Label", "0");
		pickup.container.Hidden();

		// pause (in the HUD and the bonus level HUD): the menu pauses the game (pauseGame) and leads back to
		// the main menu
		GameObject pauseMenu = Obj("Pause Menu", centre);
		PauseButton(Button(hud.HUD, "Pause Button"), new[] { pauseMenu }, new GameObject[0]);
		PauseButton(Button(bonusHud, "Pause Button").Hidden(), new[] { pauseMenu }, new GameObject[0]);
		PauseButton(Button(pauseMenu, "Resume Button"), new GameObject[0], new[] { pauseMenu });
		PauseButton(Button(pauseMenu, "Main Menu Button"), new[] { Loader(root, "Pause Menu Loader", 0) }, new GameObject[0]);
		pauseMenu.Hidden();

		hud.endGameMenu = LevelEndScreen(root, centre);
		ItemSlots(root, pickup);

		// the skip-tutorial button (it hides itself in levels without a "Tutorial")
		GameObject skip = Button(topRight, "Skip Tutorial Button");
		skip.Add<OnClick_StopTutorial>();
		UILabel tips = Label(skip, "Label", key: "PauseMenu_TipsOff");
		tips.gameObject.Add<UILocalizeScale>();
		Sprite(skip, "Background", "KQ_HUD_paleBoxLarge_00");
	}

	/// <summary>A hidden window: an active object whose UIPanel is off, with a localized label.</summary>
	static GameObject Window(GameObject parent, string name, string key)
	{
		GameObject window = Obj(name, parent);
		window.Add<UIPanel>().enabled = false;
		Label(window, "Label", key: key);
		return window;
	}

	static void PauseButton(GameObject button, GameObject[] activate, GameObject[] deactivate)
	{
		UIButtonActivateObject act = button.Add<UIButtonActivateObject>();
		act.objectToActivateArray = activate;
		act.objectToDeactivateArray = deactivate;
		act.pauseGame = true;
	}

	/// <summary>An inactive object that, once activated, hides itself and so loads the level id.</summary>
	static GameObject Loader(GameObject parent, string name, int id)
	{
		GameObject loader = Obj(name, parent);
		loader.Add<OnEnable_DeactivateAfterDelay>().delay = 0.1f;
		loader.Add<OnDisable_LoadLevel>().levelID = id;
		return loader.Hidden();
	}

	/// <summary>
	/// The bonus level tutorial (GameManager starts it on the first visit): four windows, the third ending
	/// in the preview of the path, then the torch (its description shows first) and the fourth.
	/// </summary>
	static GameObject BonusTutorial(GameObject parent)
	{
		GameObject go = Obj("TutorialBonus", parent).Tagged("Tutorial");
		go.Add<UIPanel>().enabled = false;
		TutorialBonus tutorial = go.Add<TutorialBonus>();
		tutorial.enabled = false;
		Label(go, "Label", key: "");
		Sprite(go, "Textbox", "KQ_HUD_paleBoxLarge_00");
		tutorial.tutorialTextArray = new[] { "Tutorial_Bonus_1", "Tutorial_Bonus_2", "Tutorial_Bonus_3", "Tutorial_Bonus_4" };
		for (int i = 0; i < 4; i++) tutorial.tutorialEventTriggerList.Add(EventTriggerType.Delay);
		tutorial.allowPlayerMoveArray = new bool[4];
		tutorial.tutorialImageWidgetArray = tutorial.tutorialObjectArray = tutorial.tutorialHighlightArray = tutorial.tutorialHandArray = new GameObject[0];
		return go;
	}

	/// <summary>
	/// The level-end screen. On LevelEnd, EndGameMenu enables its AnimationManager: the panel shows, then the
	/// star sequence (LevelEndStarAnimation) is woken once, which picks its steps from the results and hides
	/// itself, and is shown again to play them; then the times and the buttons.
	/// </summary>
	static GameObject LevelEndScreen(GameObject root, GameObject centre)
	{
		GameObject menu = Obj("End Game Menu", centre);
		menu.Add<EndGameMenu>();
		AnimationManager show = menu.Add<AnimationManager>();
		show.enabled = false;
		Sfx<PlaySFX>(Obj("SFX - Loop drum roll", menu), 1).loop = false;
		Sfx<PlaySFX>(Obj("SFX - End drum roll", menu), 1);

		GameObject panel = Obj("Level Complete", menu);
		Label(panel, "Level Complete Title", key: "LevelEnd_Complete");
		for (int i = 0; i < 3; i++) Sprite(panel, "Star " + i, "KQ_HUD_emptyStar_00").gameObject.Add<LevelEndStarChecker>().starID = i;
		GameObject times = Obj("Times", menu), buttons = Obj("Level End Buttons", menu);
		UILabel yourTime = Label(times, "Your Time", key: "LevelEnd_YourTime"), bestTime = Label(times, "Best Time", key: "LevelEnd_BestTime");
		OnStartYourTime fade = yourTime.gameObject.Add<OnStartYourTime>();
		fade.tweenScript = yourTime.gameObject.Add<TweenColor>();
		fade.tweenScriptBest = bestTime.gameObject.Add<TweenColor>();
		fade.tweenScript.enabled = fade.tweenScriptBest.enabled = false;
		bestTime.gameObject.Add<OnStartGetBestTime>();
		GameObject coins = Obj("Coins", panel);
		Label(coins, "Level End Coin Counter", "0").gameObject.Add<LevelEndCoinCounter>().parentObject = coins;
		Button(buttons, "Main Menu Button").Add<UIButtonActivateObject>().objectToActivateArray = new[] { Loader(root, "Level End Menu Loader", 0) };
		UIButtonActivateObject well = Button(buttons, "Wishing Well Button").Add<UIButtonActivateObject>();
		well.objectToActivateArray = new[] { Loader(root, "Level End Wishing Well Loader", 2) };
		well.PaidVersionOnly = true;	// the well is locked in the free version, as WishingWellButton is
		foreach (UIButtonActivateObject b in buttons.GetComponentsInChildren<UIButtonActivateObject>()) b.objectToDeactivateArray = new GameObject[0];

		GameObject stars = Obj("Level End Stars", menu);
		LevelEndStarAnimation starShow = stars.Add<LevelEndStarAnimation>();
		starShow.tempGameObjectArray = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			starShow.tempGameObjectArray[i] = Sprite(stars, i < 3 ? "New Star " + i : "New Bonus Star", "KQ_HUD_fullStar_00").gameObject;
			Obj("Particle Effect", starShow.tempGameObjectArray[i]).Add<ParticleSystem>();
		}
		starShow.bonusLevelStar = Sprite(stars, "Bonus Star", "KQ_HUD_fullStar_00").gameObject;
		GameObject score = Label(stars, "Score Counter", "0").gameObject;
		score.Add<LevelEndScoreCounter>();
		Animation scoreIn = score.Add<Animation>();
		scoreIn.clip = new AnimationClip("ScoreIn", 0.5f);
		scoreIn.AddClip(scoreIn.clip, "ScoreIn");
		scoreIn.AddClip(new AnimationClip("ScoreIn - Center Version", 0.5f), "ScoreIn - Center Version");
		scoreIn.playAutomatically = false;
		score.Add<OnEnable_SelectAnim>();
		GameObject unlocked = Obj("World Unlocked", stars);
		starShow.worldUnlockedBackground = Sprite(unlocked, "World Unlocked Background", "Grass");
		starShow.worldUnlockedLocalized = Label(unlocked, "World Unlocked Label", key: "WorldSelect_Grass").gameObject.GetComponent<UILocalize>();
		// slots: stars at 0, 3 and 6 (filled in from the results), counters, perfect, score, par, world unlocked
		starShow.gameObjectArray = new[] {
			null, Label(stars, "Time Counter", "").gameObject, null,
			null, Label(stars, "Path Counter", "").gameObject, null,
			null, Label(stars, "Perfect", key: "LevelEnd_Perfect").gameObject, null,
			score, Label(stars, "Par Label", key: "LevelEnd_Par").gameObject, unlocked };
		starShow.gameObjectArray[1].Add<LevelEndTimeCounter>();
		starShow.gameObjectArray[4].Add<LevelEndPathCounter>();
		starShow.timeLineArray = new[] { 0f, 0.3f, 0f, 0.8f, 1.1f, 0f, 1.6f, 2.2f, 0f, 2.6f, 3f, 3.5f };
		starShow.setActiveRecursively = new bool[12];
		for (int i = 0; i < 12; i++) starShow.setActiveRecursively[i] = true;

		// the panel, the star sequence woken then played, the times, the buttons (on bonus levels at 4 s)
		show.gameObjectArray = new[] { panel, stars, stars, times, buttons };
		show.timeLineArray = new[] { 0f, 0.5f, 1f, 2f, 3f };
		show.setActiveRecursively = new[] { true, false, false, true, true };
		foreach (GameObject go in show.gameObjectArray) go.Hidden();
		return menu;
	}

	/// <summary>The items (InventoryManager.itemArray, in ItemType order less one), all switched off until used.</summary>
	static void ItemSlots(GameObject root, CoinPickup pickup)
	{
		GameObject manager = Obj("InventoryManager", root);
		InventoryManager inventory = manager.Add<InventoryManager>();
		GameObject dirt = Effect("Dirt"), blast = Effect("Explosion");
		GameObject flame = Engine.Asset(() => { GameObject f = Obj("Torch Flame"); f.Add<TorchFlameOffset>(); return f; });
		// the gem finder's sparkle marks the tile to dig until the shovel digs there
		GameObject sparkle = Engine.Asset(() => { GameObject s = Obj("Gem Sparkle"); s.Add<ParticleSystem>(); return s; });

		GemFinder finder = Obj("Gem Finder", manager).Add<GemFinder>();
		finder.particlePrefab = sparkle;
		Shovel shovel = Obj("Shovel", manager).Add<Shovel>(), golden = Obj("Golden Shovel", manager).Add<Shovel>();
		golden.isGolden = true;
		foreach (Shovel s in new[] { shovel, golden })
		{
			s.coinPickUp = pickup;
			s.gemFinder = finder.gameObject;
			s.particlePrefab = dirt;
		}
		Bomb bomb = Obj("Bomb", manager).Add<Bomb>();
		bomb.particlePrefab = blast;
		bomb.shovel = shovel;
		bomb.myRenderer = Obj("Bomb", bomb.gameObject).Add<MeshRenderer>();
		bomb.myRenderer.gameObject.Hidden();
		Sfx<PlaySFX>(bomb.gameObject, 2);
		Torch torch = Obj("Torch", manager).Add<Torch>();
		torch.particlePrefab = flame;
		Sfx<PlaySFX>(torch.gameObject, 3);
		// lit, it reaches the tiles around Kaia
		Box(torch.gameObject, 2.5f, 1f, true, -0.5f).enabled = false;
		ExtraPath extra = Obj("Extra Path", manager).Add<ExtraPath>();
		GameObject ghost = GhostKaia();
		OptimumPath[] paths = new OptimumPath[3];
		string[] kinds = { "_Quickest", "_Animal", "_Perfect" };
		for (int i = 0; i < 3; i++)
		{
			paths[i] = Obj(kinds[i].Substring(1) + " Path", manager).Add<OptimumPath>();
			paths[i].pathType = kinds[i];
			paths[i].ghostKaiaPrefab = ghost;
		}
		inventory.itemArray = new Item[] { shovel, golden, bomb, torch, finder, extra, paths[0], paths[1], paths[2] };
		foreach (Item item in inventory.itemArray) item.enabled = false;
	}

	/// <summary>The ghost Kaia (prefab) that walks a level solution ahead of the player.</summary>
	public static GameObject GhostKaia()
	{
		return Engine.Asset(() =>
		{
			GameObject ghost = Obj("Ghost Kaia").Tagged("Ghost Kaia").OnLayer("Ghost");
			Body(ghost);
			Box(ghost, 0.5f, 1f, true);
			GhostSimpleMoveController walk = ghost.Add<GhostSimpleMoveController>();
			GhostSimpleMoveAnimation mover = ghost.Add<GhostSimpleMoveAnimation>();
			walk.SimpleMover = mover;
			Anims(mover, KaiaModel(ghost), "Slide2Stop", "Dig", "PlaceBomb");
			return ghost;
		});
	}
}
