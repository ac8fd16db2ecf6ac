// The main menu ("MainMenu_ngui"): the intro, the title panel, world and level select, the gem store, options,
// achievements, the paywall and the credits, wired to the menu scripts as the scene holds them. Panels are
// saved inactive; MainMenuManager.EnableMenu shows the panels of its start state.
using UnityEngine;
using static Kit;
using static MenuKit;

/// <summary>
/// Builds the main menu scene's objects and wires the menu scripts together through the static
/// fields. Build creates the manager, camera, intro and music player, then one root per panel under
/// "UI Root", and then calls each panel builder, which reads those fields. The order matters: Intro
/// sets tapToSkip, which StoreButton reads; WorldSelect fills worldUnlocks, which LevelSelect
/// reads; and the fade tweens are added only after MainPanel has made the title widgets. The panels
/// are hidden last, so the scene is saved with only the manager, camera, intro, top bar and message
/// center shown.
/// </summary>
public static class MainMenuScene
{
	/// <summary>
	/// These three arrays run in parallel by world index 0 to 4. Worlds names the level-select
	/// panels and world buttons, and the same index w picks the back-button name and the screen
	/// type.
	/// </summary>
	static readonly string[] Worlds = { "Grasslands", "Desert", "Ice", "Forest", "Lava" };
	static readonly string[] BackButtons = { "Grass Back Button", "Desert Back Button", "Ice Back Button", "Wind Back Button", "Lava Back Button" };
	static readonly ScreenType[] Screens = { ScreenType.Grasslands, ScreenType.Desert, ScreenType.Ice, ScreenType.Forest, ScreenType.Lava };

	/// <summary>
	/// These are set by Build and its helpers and read across the builders. Because they are
	/// static, a second Build replaces all of them.
	/// </summary>
	static MainMenuManager mgr;
	static GameObject ui, audio, main, worldSelect, options, store, achievements, paywall, credits, spinner, tapToSkip;
	static GameObject[] levelSelects;
	static MessageCenter message;
	/// <summary>
	/// Index 0 stays null because the first world starts unlocked. Only indices 1 to 4 get a
	/// WorldUnlock in WorldSelect.
	/// </summary>
	static WorldUnlock[] worldUnlocks;

	public static void Build()
	{
		// The manager comes first because Intro and every builder store references in its fields.
		GameObject manager = Obj("MainMenuManager");
		mgr = manager.Add<MainMenuManager>();
		Cam("Main Camera", true).gameObject.Add<CameraFade>();
		Intro(manager);
		// audio is set here, after Intro. Options and Slider read it, so they must run after this
		// line.
		mgr.Audio = audio = MusicPlayer(null, "Menu Music", "Credits Music").Hidden();

		ui = Obj("UI Root");
		mgr.PanelRoot = ui;
		main = Obj("Main Menu", ui);
		mgr.MainMenuRoot = main;
		worldSelect = Obj("World Select Menu", ui);
		// There is one panel per world, in Worlds order. levelSelects[w] therefore lines up with
		// Screens[w] and BackButtons[w].
		levelSelects = System.Array.ConvertAll(Worlds, w => Obj(w + " Level Select", ui));
		options = Obj("Options Menu", ui);
		store = Obj("Store Menu", ui);
		achievements = Obj("Achievements Menu", ui);
		paywall = Obj("Paywall", ui);
		credits = Obj("Credits Panel", ui);
		// The spinner is shared with every store item and gem pack through the static field.
		mgr.LoadingSpinner = spinner = Sprite(ui, "Loading Spinner", "spinner").gameObject;

		// the message box: MessageCenter stays active (LevelButton finds it by name); DisplayMessage shows its window
		GameObject center = Obj("MessageCenter", ui);
		center.Add<Unparent>();
		mgr.Message = message = center.Add<MessageCenter>();
		GameObject window = Obj("Message Window", center);
		message.LabelLocalization = Label(window, "Message Label", key: "").GetComponent<UILocalize>();
		// An empty show list with the window as the hide target: the OK button only closes the
		// window and leaves the center itself active.
		Nav(Button(window, "Message OK Button"), Objs(), window);

		GameObject needMoreStars = Label(ui, "Need More Stars", key: "").gameObject;
		// The message turns itself off two seconds after it is shown. The play button's
		// OnEnable_ActivateWorldMenu gets it as needMoreStarsMessage.
		needMoreStars.Add<OnEnable_DeactivateAfterDelay>().delay = 2f;
		// Only three states map to a root here: main, paywall and credits. The other screens are
		// shown and hidden by the Nav buttons.
		mgr.MenuStateArray = new[] { State(MenuState.Main, main), State(MenuState.Paywall, paywall), State(MenuState.Credits, credits) };

		// The order matters: WorldSelect must come before LevelSelect, which reads
		// worldUnlocks[w]. Store must come after the level selects are made, because AllScreens
		// copies them.
		MainPanel(needMoreStars);
		WorldSelect();
		for (int w = 0; w < 5; w++) LevelSelect(w);
		Store();
		Options();
		Paywall();
		Credits();
		Achievements();

		// the title panel fades in when the menu is enabled at start-up
		foreach (UIWidget widget in main.GetComponentsInChildren<UIWidget>(true))
		{
			// The tween starts from clear and is disabled. GetComponentsInChildren(true) also
			// reaches inactive widgets, so every title widget gets one.
			TweenColor tween = widget.gameObject.Add<TweenColor>();
			tween.from = Color.clear;
			tween.enabled = false;
		}
		// The message window is hidden while its MessageCenter parent stays active. The rate
		// screen, exit dialog, popup and reminder are hidden inside their own builders.
		foreach (GameObject go in Objs(main, worldSelect, options, store, achievements, paywall, credits, spinner, window, needMoreStars)) go.Hidden();
		foreach (GameObject go in levelSelects) go.Hidden();
	}

	static MainMenuManager.MenuStateInfo State(MenuState state, params GameObject[] objects)
	{
		return new MainMenuManager.MenuStateInfo { State = state, Objects = objects };
	}

	// The intro: the camera rig's clip ends by enabling the menu (SendCustomMessage relays EnableMenu to the
	// manager) and hiding "Tap To Skip"; tapping that enables the menu at once and stops the rig. Kaia and the
	// dog walk in and go idle through their clips' events.
	static void Intro(GameObject manager)
	{
		// The "introCam" clip runs 2.5 seconds and carries the "CustomMessage" and "Activate"
		// events. The relay forwards EnableMenu to the manager with no number argument.
		GameObject rig = Obj("IntroCam");
		Anim(rig, Clip("introCam", 2.5f, "CustomMessage", "Activate"));
		SendCustomMessage relay = rig.Add<SendCustomMessage>();
		relay.target = manager;
		relay.functionName = "EnableMenu";
		relay.sendNumber = false;
		// Tapping calls EnableMenu on the manager right away, and its Nav then hides the rig.
		mgr.TapToSkip = tapToSkip = Button(rig, "Tap To Skip", manager, "EnableMenu");
		Nav(tapToSkip, Objs(), rig);
		// The rig gets the reverse wiring: when it fires, it hides Tap To Skip.
		Nav(rig, Objs(), tapToSkip);
		mgr.IntroCam = rig;

		GameObject kaia = Obj("Intro Kaia");
		// The walk-up clip ends with OnWalkupComplete, then the looping "Idle". The dog uses
		// lowercase "idle", so the two clip names do not match in case.
		Anim(kaia, Clip("Intro", 2.5f, "OnWalkupComplete"), Loop("Idle"));
		kaia.Add<IntroKaia>();
		GameObject body = Obj("Main_Node", kaia);
		Obj("KaiaBody", Obj("Kaia_Geo", body)).Add<SkinnedMeshRenderer>();
		// ResetPosition targets Main_Node, the same node the costume prefab nests KaiaBody under.
		kaia.Add<ResetPosition>().target = body.transform;
		KaiaCostumeSwap swap = kaia.Add<KaiaCostumeSwap>();
		// There is only one costume pair, keyed "Explorer". This matches the costumeName the store
		// gives its Explorer item.
		swap.Costumes = new[] { new KaiaCostumeSwap.CostumeKVPair { Key = "Explorer", Value = CostumePrefab("Explorer") } };
		mgr.IntroKaia = kaia;

		GameObject dog = Obj("Intro Dog");
		Anim(dog, Clip("DogIntro", 2.5f, "IntroAnimComplete"), Loop("idle"));
		dog.Add<IntroDog>();
		mgr.IntroDog = dog;
	}

	/// <summary>A costume as KaiaCostumeSwap reads it: the body mesh and material named after it.</summary>
	public static GameObject CostumePrefab(string name)
	{
		// The prefab repeats the Main_Node/Kaia_Geo/KaiaBody path of the intro Kaia. Its mesh and
		// material both carry the costume name, for example "Explorer".
		return Engine.Asset(() =>
		{
			GameObject costume = Obj(name + " Costume");
			SkinnedMeshRenderer mesh = Obj("KaiaBody", Obj("Kaia_Geo", Obj("Main_Node", costume))).Add<SkinnedMeshRenderer>();
			mesh.sharedMesh = new Mesh { name = name };
			mesh.sharedMaterial = new Material { name = name };
			return costume;
		});
	}

	// The title panel and the top bar (gem counter, gem and store buttons), which stays shown over the panels.
	static void MainPanel(GameObject needMoreStars)
	{
		Sprite(main, "Logo", "Logo").gameObject.Add<SwapLogo>();
		GameObject optionsButton = Button(main, "Options Button");
		Nav(optionsButton, Objs(options), main);
		// The button sits at y -160, and its OnEnable_ChangePosition carries a second position 60
		// lower, at -220.
		optionsButton.transform.localPosition = new Vector3(0f, -160f, 0f);
		optionsButton.Add<OnEnable_ChangePosition>().freePosition = new Vector3(0f, -220f, 0f);
		mgr.AchievementsButton = Button(main, "Achievements Button");
		Nav(mgr.AchievementsButton, Objs(achievements), main);
		mgr.UnlockNowButton = Button(main, "Unlock Now Button");
		Nav(mgr.UnlockNowButton, Objs(paywall), main).FreeVersionOnly = true;
		OnClick_AndroidGameReporting report = mgr.UnlockNowButton.Add<OnClick_AndroidGameReporting>();
		report.Method = "logUnlockNowClicked";
		report.Arguments = "";
		Button(main, "More Games Button").Add<OnClickTriggerBFGCallback>().state = OnClickTriggerBFGCallback.Callback.MoreGames;

		GameObject rate = Obj("Rate Screen", ui);
		// Once Rate Now has stored HasRatedGame with the HaveRated value, this check turns the
		// rate screen off each time it is enabled, so it is offered until the player rates.
		rate.Add<OnEnable_DisableIfPPKeyExists>().Key = "HasRatedGame";
		GameObject rateNow = Button(rate, "Rate Now Button");
		rateNow.Add<OnClickTriggerBFGCallback>().state = OnClickTriggerBFGCallback.Callback.Rate;
		OnClickSetPPInt rated = rateNow.Add<OnClickSetPPInt>();
		rated.Key = "HasRatedGame";
		rated.Value = (int)RateTier.HaveRated;
		Nav(rateNow, Objs(), rate);
		Nav(Button(rate, "Rate Screen - Back Button"), Objs(), rate);
		Nav(Button(main, "Rate Button"), Objs(rate));
		rate.Hidden();

		mgr.ExitGame = Obj("Exit Game", ui);
		// Yes calls ExitApp on the manager. No only hides the dialog.
		Button(mgr.ExitGame, "Exit Yes Button", mgr.gameObject, "ExitApp");
		Nav(Button(mgr.ExitGame, "Exit No Button"), Objs(), mgr.ExitGame);
		mgr.ExitGame.Hidden();

		// last child: when the well sends the player back, opening the world menu hides this panel
		GameObject play = Button(main, "Play Button");
		Nav<OnEnable_ActivateWorldMenu>(play, Objs(worldSelect), main).needMoreStarsMessage = needMoreStars;
		play.Add<OnClick_SetScreenType>().screenToSet = ScreenType.WorldMenuPaid;
	}

	/// <summary>
	/// The result is ten entries: the five fixed screens at indices 0 to 4, then the five level
	/// selects at 5 to 9. The store is not in it, so opening the store hides all ten.
	/// </summary>
	static GameObject[] AllScreens()
	{
		GameObject[] screens = new GameObject[5 + levelSelects.Length];
		Objs(worldSelect, main, options, achievements, paywall).CopyTo(screens, 0);
		levelSelects.CopyTo(screens, 5);
		return screens;
	}

	// World select: five world buttons on a swiped strip (World Camera), dots that pan to a world, the total
	// stars, and the gem-bought world unlock (UnlockNextWorld -> WorldUnlock) offered on locked worlds.
	static void WorldSelect()
	{
		GameObject back = Button(worldSelect, "World Select Menu - Back Button");
		// Going back resets the world ID and sets the screen type to Undefined, unlike the
		// level-select back buttons, which set WorldMenuPaid.
		Nav(back, Objs(main), worldSelect).worldIDReset = true;
		back.Add<OnClick_SetScreenType>().screenToSet = ScreenType.Undefined;
		Label(worldSelect, "Total Stars").gameObject.Add<TotalStarCounter>();
		GameObject fullGame = Button(worldSelect, "Unlock Full Game Button");
		Nav(fullGame, Objs(paywall), worldSelect).FreeVersionOnly = true;
		OnEnable_CheckFreeVersion freeOnly = fullGame.Add<OnEnable_CheckFreeVersion>();
		// The full-game button stays in the free version and turns off in the paid one.
		freeOnly.deactivateIfFree = false;
		freeOnly.deactivateIfPaid = true;

		Camera cam = Cam("World Camera", false, worldSelect);
		GameObject strip = Obj("Worlds", worldSelect);
		// A single drag camera is shared by all world buttons. Each button's OnClick_SetYLimit
		// gives it a limit of -400.
		UIDragCamera levelDrag = Obj("Level Select Drag", ui).Add<UIDragCamera>();

		GameObject popup = Obj("Unlock World Popup", ui);
		GameObject reminder = Label(ui, "Store Button Reminder", key: "").gameObject;
		StoreButtonReminder remind = reminder.Add<StoreButtonReminder>();
		remind.uiLabel = reminder.GetComponent<UILabel>();
		remind.panelArray = new UIPanel[0];

		Transform[] buttons = new Transform[5];
		GameObject[] dots = new GameObject[5];
		worldUnlocks = new WorldUnlock[5];
		for (int w = 0; w < 5; w++)
		{
			// Buttons are spaced 450 apart along the strip: x = 0, 450, 900, 1350, 1800. Names
			// read like "3. Ice Button".
			GameObject go = Obj((w + 1) + ". " + Worlds[w] + " Button", strip, 450f * w);
			buttons[w] = go.transform;
			go.Add<BoxCollider>();
			WorldButton button = go.Add<WorldButton>();
			go.Add<UIButtonSound>();
			Nav(go, Objs(levelSelects[w]), worldSelect);
			go.Add<OnClick_SetScreenType>().screenToSet = Screens[w];
			go.Add<OnClick_SetWorldSwipeDefault>().ID = w;
			OnClick_SetYLimit yLimit = go.Add<OnClick_SetYLimit>();
			yLimit.uiDragCamera = levelDrag;
			yLimit.yLimit = -400f;
			button.worldID = w + 1;
			// Each world covers 16 levels, matching the sixteen LevelButtons per panel. For
			// example, w = 2 gives offset 32.
			button.worldOffset = 16 * w;
			button.startUnlocked = w == 0;
			button.background = go.Add<UISprite>();
			button.background.spriteName = "KQ_HUD_world" + (w + 1) + "_00";
			button.spriteName = "";
			go.GetComponent<UIImageButton>().normalSprite = button.background.spriteName;
			button.label = Label(go, "Name");
			button.label.gameObject.Add<UpdateLabelName>();
			button.lockIcon = Sprite(go, "Lock Icon", "KQ_HUD_locked_00");
			button.lockedMessage = Label(go, "Locked Message", key: "MainMenu_UnlockGame").gameObject;
			button.starCounter = Label(go, "Star Counter").gameObject;
			button.starCounter.Add<WorldStarCounter>().worldID = w + 1;
			// Worlds 2 to 5 get a paid-only unlock button that sends BuyUnlock with the world
			// number. Its target is set later, after the buy button exists.
			if (w > 0)
			{
				button.unlockButton = Button(go, "World " + (w + 1) + " Unlock Button");
				Nav(button.unlockButton, Objs(popup)).PaidVersionOnly = true;
				SendCustomMessage buy = button.unlockButton.Add<SendCustomMessage>();
				buy.functionName = "BuyUnlock";
				buy.number = w + 1;
				worldUnlocks[w] = Obj("World Lock", go).Add<WorldUnlock>();
				worldUnlocks[w].worldButton = button;
			}
			dots[w] = Button(worldSelect, "World Dot " + (w + 1));
			// The first dot starts lit. The checker then swaps the sprites by index, with 0 as off
			// and 1 as on.
			dots[w].GetComponent<UISprite>().spriteName = w == 0 ? "KQ_HUD_dotOn_00" : "KQ_HUD_dotOff_00";
		}
		for (int w = 0; w < 5; w++)
		{
			UIDragSnapCamera drag = buttons[w].gameObject.Add<UIDragSnapCamera>();
			drag.target = cam;
			drag.rootForBounds = strip.transform;
			// The end buttons keep one empty neighbour: world 1 has no left target, and world 5
			// has no right target.
			if (w > 0) drag.leftTarget = buttons[w - 1];
			if (w < 4) drag.rightTarget = buttons[w + 1];
		}

		WorldSwipeController swipe = cam.gameObject.Add<WorldSwipeController>();
		swipe.target = cam;
		swipe.objects = buttons;
		SwipeMenuDotChecker checker = cam.gameObject.Add<SwipeMenuDotChecker>();
		checker.targetArray = buttons;
		checker.dotArray = dots;
		checker.dotIndex = 0;
		checker.spriteNameArray = new[] { "KQ_HUD_dotOff_00", "KQ_HUD_dotOn_00" };
		for (int w = 0; w < 5; w++)
		{
			UIButtonScrollCamera scroll = dots[w].Add<UIButtonScrollCamera>();
			// Each dot pans the swipe controller to its own world index.
			scroll.id = w;
			scroll.SwipeController = swipe;
		}

		// the unlock popup: 500 gems buy the world (the message goes to its WorldUnlock), too few show the reminder
		GameObject buyWorld = Button(popup, "Buy World Button");
		UnlockNextWorld unlock = buyWorld.Add<UnlockNextWorld>();
		// There are four targets, one per lockable world: targetArray[w - 1] is the WorldUnlock of
		// world w + 1. The message script starts aimed at world 2's lock.
		unlock.targetArray = new GameObject[4];
		for (int w = 1; w < 5; w++) unlock.targetArray[w - 1] = worldUnlocks[w].gameObject;
		unlock.needMoreGems = reminder;
		unlock.uiCamera = cam.gameObject;
		unlock.messageScript = buyWorld.Add<UIButtonMessage>();
		unlock.messageScript.target = unlock.targetArray[0];
		unlock.messageScript.functionName = "OnClick";
		unlock.activationScript = Nav(buyWorld, Objs(), popup);
		Nav(Button(popup, "Unlock World - Back Button"), Objs(), popup);
		foreach (WorldButton button in strip.GetComponentsInChildren<WorldButton>(true))
			if (button.unlockButton != null) button.unlockButton.GetComponent<SendCustomMessage>().target = buyWorld;
		popup.Hidden();
		reminder.Hidden();
	}

	// A world's level select: sixteen level buttons with their stars, the four bonus-level stars, the level
	// unlock the bought world turns on, and the wishing well after level 8.
	static void LevelSelect(int w)
	{
		GameObject panel = levelSelects[w];
		GameObject back = Button(panel, BackButtons[w]);
		Nav(back, Objs(worldSelect), panel);
		back.Add<OnClick_SetScreenType>().screenToSet = ScreenType.WorldMenuPaid;
		LevelButton[] levels = new LevelButton[16];
		// Levels are numbered 1 to 16. Only world 1's levels 1 to 8 are playable in the free
		// version.
		for (int n = 1; n <= 16; n++)
		{
			GameObject go = ImageButton(panel, "Level " + (w + 1) + "-" + n);
			Label(go, "Label");
			GameObject stars = Obj("Stars", go);
			foreach (string star in new[] { "Time Star", "Path Star", "Item Star" }) Sprite(stars, star, "KQ_HUD_emptyStar_00");
			stars.Add<LevelStarCounter>();
			LevelButton level = levels[n - 1] = go.Add<LevelButton>();
			level.levelID = n;
			level.playableInFreeVersion = w == 0 && n <= 8;
		}
		for (int k = 0; k < 4; k++)
		{
			BonusLevelStarChecker bonus = Sprite(panel, "Bonus Star " + (w + 1) + "-" + (k + 1), "KQ_HUD_question_00").gameObject.Add<BonusLevelStarChecker>();
			// Bonus IDs are 83 + 4w + k. World 1 gets 83 to 86, and world 5 (w = 4) gets 99 to
			// 102.
			bonus.levelID = 83 + 4 * w + k;
			bonus.atlasArray = new UIAtlas[0];
		}
		LevelUnlock unlock = Obj("Level Unlock", panel).Add<LevelUnlock>();
		unlock.levelButtonArray = levels;
		// World 1 has no WorldUnlock, so its LevelUnlock is not linked to one.
		if (worldUnlocks[w] != null) worldUnlocks[w].levelUnlock = unlock;

		GameObject well = ImageButton(panel, "Wishing Well Button " + (w + 1));
		WishingWellButton wellButton = well.Add<WishingWellButton>();
		wellButton.mainMenuManager = mgr;
		wellButton.lastLevelID = 8;
	}

	// The gem store: tabs over the item, costume and gem pages (the costume tab is paid-only), item buttons
	// whose description popup buys them, the bought/too-few-gems/confirm popups (kept active, off screen at
	// the x the store scripts use), and the store buttons of the top bar (open) and the store (back). The
	// pages keep the tab last chosen on their own panel, drawn while the store is open.
	static void Store()
	{
		UIPanel storePanel = store.Add<UIPanel>();
		GameObject pages = Obj("Store Items", ui);
		UIPanel sliderPanel = pages.Add<UIPanel>();
		// Both panels start disabled. The store, gem and back buttons hold references to them.
		storePanel.enabled = sliderPanel.enabled = false;
		GameObject itemsPage = Obj("Items Page", pages), costumesPage = Obj("Costumes Page", pages), gemsPage = Obj("Gems Page", pages);
		GameObject infoPage = Obj("Info Page", pages);
		StoreTabButton[] tabs = {
			Tab("Items Tab", 0, itemsPage, costumesPage, gemsPage, infoPage),
			Tab("Costumes Tab", 1, costumesPage, itemsPage, gemsPage, infoPage),
			Tab("Gems Tab", 2, gemsPage, itemsPage, costumesPage, infoPage) };
		// Each tab lists the two others, so choosing one can deselect the rest.
		foreach (StoreTabButton tab in tabs) tab.storeTabArray = System.Array.FindAll(tabs, t => t != tab);
		Sprite(tabs[1].gameObject, "PaidLock", "KQ_HUD_locked_00");
		mgr.PaidStoreTabs = Objs(tabs[1].gameObject);

		// The info button shows the info page and its text, and hides the three other pages.
		InfoButton info = Nav<InfoButton>(ImageButton(store, "Info Button"), Objs(infoPage, Label(infoPage, "Info Text", key: "").gameObject), itemsPage, costumesPage, gemsPage);
		info.spriteNameArray = new[] { "KQ_HUD_info_00", "KQ_HUD_back_00" };
		info.itemPositionArray = new Vector3[0];

		Obj("Messages", store);
		foreach (string name in new[] { "Bought Item!", "Costume Change", "Not enough gems!", "Confirm Purchase" })
		{
			// Each popup is placed at x 1177.889, z -100. "Confirm Purchase" gets Yes/No buttons;
			// the others get one button that sends Deactivate.
			GameObject popup = Obj(name, store, 1177.889f, 0f, -100f);
			if (name == "Confirm Purchase")
			{
				Button(popup, "Yes").Add<UIButtonMessage>().functionName = "NormalPurchase";
				Button(popup, "No").Add<UIButtonMessage>().functionName = "Deactivate";
				continue;
			}
			// "Not enough gems!" is the only popup made without a sprite placeholder.
			if (name != "Not enough gems!") Obj("Sprite Placeholder", popup);
			Button(popup, "Button").Add<UIButtonMessage>().functionName = "Deactivate";
		}
		Obj("Bought Item Place Holder", store, 0f, 0f, -100f);

		GameObject desc = Engine.Asset(() =>
		{
			GameObject d = Sprite(null, "Item Description", "KQ_HUD_paleBoxLarge_00").gameObject.Tagged("PopUp");
			d.Add<OnDisable_Destroy>();
			return d;
		});
		GameObject buy = Engine.Asset(() => { GameObject b = Button(null, "Buy Button"); b.Add<BuyItemPopup>(); return b; });
		// Every item shares the same description and buy-button prefabs through its
		// HoverDescription.
		GameObject[] popups = Objs(desc, buy);
		Item(itemsPage, "Shovel Item", ItemType.Shovel, 1, 50, popups);
		Item(itemsPage, "Bomb Item", ItemType.Bomb, 1, 100, popups);
		Item(itemsPage, "Torch Item", ItemType.Torch, 1, 100, popups);
		// Extra Path sells three at once for 150. The other items sell one each.
		Item(itemsPage, "Extra Path Item", ItemType.ExtraPath, 3, 150, popups);
		StoreItemButton normal = Item(costumesPage, "Normal Costume", ItemType.Costume, 1, 0, popups);
		StoreItemButton explorer = Item(costumesPage, "Explorer Costume", ItemType.Costume, 1, 500, popups);
		normal.costumeName = "Normal";
		explorer.costumeName = "Explorer";
		normal.costumeStar = Sprite(normal.gameObject, "Star", "KQ_HUD_fullStar_00").gameObject;
		explorer.costumeStar = Sprite(explorer.gameObject, "Star", "KQ_HUD_fullStar_00").gameObject;
		// With two costumes, each star's "other" list is just the other costume's star.
		normal.otherCostumeStars = Objs(explorer.costumeStar);
		explorer.otherCostumeStars = Objs(normal.costumeStar);
		GemPack(gemsPage, "100 Gems", 100, "gems100");
		GemPack(gemsPage, "500 Gems", 500, "gems500");
		foreach (GameObject page in Objs(itemsPage, costumesPage, gemsPage, infoPage)) page.Hidden();

		GameObject[] screens = AllScreens();
		// The open button shows the store, hides all ten screens, opens on the items tab and sends
		// the pause ad state.
		StoreMenuButton open = StoreButton(ImageButton(Obj("Top Bar", ui), "Store Button"), Objs(store), screens, tabs[0], storePanel, sliderPanel);
		open.activatePanel = true;
		open.gameObject.Add<OnClickSetBFGAdState>().state = OnClickSetBFGAdState.BFGAdState.pause;
		GameObject topBar = open.transform.parent.gameObject;
		Label(topBar, "Gem Counter").gameObject.Add<CoinCounter>();
		// The gem button opens the same store but passes the gems tab (tabs[2]).
		GemButton gems = Nav<GemButton>(ImageButton(topBar, "Gem Button"), Objs(store), screens);
		gems.tabArray = Objs(tabs[2].gameObject);
		gems.storePanel = storePanel;
		gems.sliderPanel = sliderPanel;

		// The back button shows main by default and hides the store. The per-screen lists below
		// send it to world select or to the matching world's level select instead.
		StoreMenuButton back = StoreButton(ImageButton(store, "Store Menu - Back Button"), Objs(main), Objs(store), tabs[0], storePanel, sliderPanel);
		back.worldMenuPaidObjects = back.worldMenuFreeObjects = Objs(worldSelect);
		back.grasslandsObjects = Objs(levelSelects[0]);
		back.desertObjects = Objs(levelSelects[1]);
		back.iceObjects = Objs(levelSelects[2]);
		back.forestObjects = Objs(levelSelects[3]);
		back.lavaObjects = Objs(levelSelects[4]);
		back.alternateObjectsToDeactivate = Objs(store);
		back.gameObject.Add<OnClickSetBFGAdState>().state = OnClickSetBFGAdState.BFGAdState.resume;
	}

	/// <summary>
	/// Nav shows this tab's page and hides the pages passed as others.
	/// </summary>
	static StoreTabButton Tab(string name, int id, GameObject page, params GameObject[] others)
	{
		GameObject go = Button(store, name);
		Sprite(go, "Background", "KQ_HUD_storeTabSmall");
		Sprite(go, "Icon", name + " Icon");
		go.Add<UIButtonSound>();
		StoreTabButton tab = Nav<StoreTabButton>(go, Objs(page), others);
		tab.tabID = id;
		tab.message = message;
		return tab;
	}

	static StoreMenuButton StoreButton(GameObject go, GameObject[] show, GameObject[] hide, StoreTabButton tab, UIPanel storePanel, UIPanel sliderPanel)
	{
		StoreMenuButton button = Nav<StoreMenuButton>(go, show, hide);
		GameObject[] none = Objs();
		// Every per-screen list shares one empty array. The back button replaces these references
		// rather than filling the array, so the open button's lists stay empty.
		button.worldMenuPaidObjects = button.worldMenuFreeObjects = button.sampleObjects = button.grasslandsObjects = none;
		button.iceObjects = button.desertObjects = button.forestObjects = button.lavaObjects = button.alternateObjectsToDeactivate = none;
		button.defaultTab = tab;
		button.storePanel = storePanel;
		button.sliderPanel = sliderPanel;
		button.tapToSkip = tapToSkip;
		return button;
	}

	static StoreItemButton Item(GameObject page, string name, ItemType type, int quantity, int cost, GameObject[] popups)
	{
		GameObject go = ImageButton(page, name);
		Label(go, "Label", key: "");
		StoreItemButton item = go.Add<StoreItemButton>();
		item.item = type;
		item.quantity = quantity;
		item.cost = cost;
		// An item starts with empty bundle arrays and no costume stars. The costume items get
		// their stars after this returns.
		item.itemTypeArray = new ItemType[0];
		item.quantityArray = new int[0];
		item.otherCostumeStars = Objs();
		item.spriteObject = IconPrefab(name + " Icon");
		item.costLabel = Label(go, "Cost", cost.ToString());
		item.Message = message;
		item.LoadingSpinner = spinner;
		HoverDescription hover = go.Add<HoverDescription>();
		hover.itemDescArray = popups;
		hover.buttonScript = item;
		return item;
	}

	static void GemPack(GameObject page, string name, int gems, string product)
	{
		GameObject go = ImageButton(page, name);
		Label(go, "Label", key: "");
		// A gem pack has no cost. quantity is the number of gems given, and the product ID names
		// the in-app purchase.
		StoreItemButtonIAP pack = go.Add<StoreItemButtonIAP>();
		pack.item = ItemType.Gem;
		pack.quantity = gems;
		pack.IAPproductID = product;
		pack.itemTypeArray = new ItemType[0];
		pack.quantityArray = new int[0];
		pack.otherCostumeStars = Objs();
		pack.spriteObject = IconPrefab("Gem Icon");
		pack.Message = message;
		pack.LoadingSpinner = spinner;
	}

	// Options: audio toggles and sliders (AudioManager), reset story with its confirmation, credits (the credits
	// movie reloads the menu in its Credits state), gift, support and the version number.
	static void Options()
	{
		Nav(Button(options, "Options Menu - Back Button"), Objs(main), options);
		ToggleButton music = Toggle("Music Toggle", "Music", "ToggleMusic");
		ToggleButton sfx = Toggle("SFX Toggle", "SFX", "ToggleSFX");
		// The sound toggle calls ToggleAllAudio on the music player and flips both the Music and
		// SFX prefs together.
		GameObject all = Button(options, "Sound Toggle", audio, "ToggleAllAudio");
		Sprite(all, "Background", "KQ_HUD_soundOn_00");
		all.Add<UIImageButton>().normalSprite = "KQ_HUD_soundOn_00";
		ToggleButtonMultiple both = all.Add<ToggleButtonMultiple>();
		both.playerPrefsNameArray = new[] { "Music", "SFX" };
		both.spriteNameArray = new[] { "KQ_HUD_soundOff_00", "KQ_HUD_soundOn_00" };
		Slider("Music Slider", true, music);
		Slider("SFX Slider", false, sfx);

		GameObject confirm = Obj("Reset Story Confirm", ui);
		// Reset opens its confirmation and hides options. Both Yes and No return to options.
		Nav(Button(options, "Reset Story Button"), Objs(confirm), options);
		ResetStoryButton reset = Button(confirm, "Reset Story Yes").Add<ResetStoryButton>();
		reset.objectToActivateArray = Objs(options);
		reset.objectToDeactivateArray = Objs(confirm);
		Nav(Button(confirm, "Reset Story No"), Objs(options), confirm);
		confirm.Hidden();

		GameObject movie = Obj("Credits Movie", ui);
		movie.Add<OnStartPlayMovie>().VideoName = "credits.mp4";
		// The credits button shows the movie without hiding options.
		Nav(Button(options, "Credits Button"), Objs(movie));
		movie.Hidden();
		Button(options, "Gift Button", mgr.gameObject, "GiftThisApp");
		mgr.GiftAppURL = "market://details?id=gift";	// an inspector value the code does not give
		Button(options, "Support Button").Add<OnClickTriggerBFGCallback>().state = OnClickTriggerBFGCallback.Callback.Support;
		Label(options, "Version Label").gameObject.Add<OnEnable_GetVersionNumber>();
	}

	static ToggleButton Toggle(string name, string pref, string function)
	{
		GameObject go = Button(options, name, audio, function);
		// Sprite names come from the lowercased pref. For example, "Music" gives
		// "KQ_HUD_musicOn_00" and "KQ_HUD_musicOff_00", with off at index 0.
		Sprite(go, "Background", "KQ_HUD_" + pref.ToLower() + "On_00");
		ToggleButton toggle = go.Add<ToggleButton>();
		toggle.playerPrefsName = pref;
		toggle.spriteNameArray = new[] { "KQ_HUD_" + pref.ToLower() + "Off_00", "KQ_HUD_" + pref.ToLower() + "On_00" };
		return toggle;
	}

	static void Slider(string name, bool music, ToggleButton toggle)
	{
		GameObject go = Obj(name, options);
		go.Add<BoxCollider>();
		UISliderSendAudioValue slider = go.Add<UISliderSendAudioValue>();
		slider.updateMusicVolume = music;
		// The slider reads the AudioManager on the music player, so audio must already be set.
		slider.audioManager = audio.GetComponent<AudioManager>();
		slider.toggleButton = toggle;
	}

	// The paywall: buy or restore the full game (MainMenuManager), reported when shown.
	static void Paywall()
	{
		Button(paywall, "Buy Full Game Button", mgr.gameObject, "PurchaseGame");
		Button(paywall, "Restore Purchase Button", mgr.gameObject, "RestoreFullVersion");
		mgr.PaywallBackButton = Button(paywall, "Paywall Back Button");
		Nav(mgr.PaywallBackButton, Objs(main), paywall);
		// The paywall reports logPaywallShown with no arguments each time it is enabled.
		OnEnable_AndroidGameReporting report = paywall.Add<OnEnable_AndroidGameReporting>();
		report.Method = "logPaywallShown";
		report.Arguments = "";
	}

	// The credits (MenuState.Credits): credits music, a fade in and out, then back to the title panel.
	static void Credits()
	{
		Label(credits, "Credits Text", key: "");
		credits.Add<Credits>();
		OnToggle_Fade fade = credits.Add<OnToggle_Fade>();
		// The fade-out starts at 8, and the panel disables itself when the fade ends. That disable
		// lets OnDisableEnableOther show the title panel.
		fade.startFadeOut = 8f;
		fade.disableOnFinish = true;
		OnDisableEnableOther next = credits.Add<OnDisableEnableOther>();
		next.Target = main;
		next.targetName = "";
	}

	// One row per achievement, named "NN <key>" as AchievementChecker reads it.
	static void Achievements()
	{
		Nav(Button(achievements, "Achievements Menu - Back Button"), Objs(main), achievements);
		int n = 1;
		foreach (AchievementKVPair a in AchievementManager.achievements)
		{
			// Rows are numbered with two digits from 01, in the order of
			// AchievementManager.achievements. For example, the third row is "03 " plus its key.
			GameObject row = Obj((n++).ToString("00") + " " + a.Key, achievements);
			Label(row, "Label");
			Sprite(row, "Achievement sprite", "KQ_HUD_trophyNo_00");
			row.Add<AchievementChecker>();
		}
	}
}
