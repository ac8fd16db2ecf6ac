// The wishing well ("WishingWell"): the well's menu (free spin, the three paid wheels, skip to the next level,
// store, main menu), the prize wheels (Spinner on a CircularArrangement of prizes named as Spinner reads
// them), the win and lose screens with the won icon to collect, the gem counter and Kaia at the well.
using UnityEngine;
using static Kit;
using static MenuKit;

/// <summary>
/// Builds the well scene in one pass: Build makes the menu under "UI Root", Kaia with her clips and
/// voice, two win screens and a lose screen, then three prize wheels. Each wheel's Spinner is wired
/// to the same slot, screens, placeholders, counter, buttons and Kaia animation; only its prizes,
/// art and cost differ. WinScreen and IconPlaceholder are helpers of Build, and the screens they
/// return must exist before the placeholders and spinners take them. Objects meant to start hidden
/// are hidden last, after every field holds them.
/// </summary>
public static class WishingWellScene
{
	/// <summary>
	/// Row w holds the eight prizes of wheel w, in the order CircularArrangement spaces them; each
	/// name is used both as the object's name and as its sprite.
	/// </summary>
	static readonly string[][] Prizes = {
		new[] { "Coins10", "Shovel", "Bomb", "Lose", "Coins25", "Torch", "ExtraPath", "GemFinder" },
		new[] { "Coins50", "3Bombs", "3Torches", "Lose", "3Shovel", "GoldenShovel", "3ExtraPaths", "QuickestPath" },
		new[] { "Coins100", "Coins250", "5Shovel", "3GoldenShovels", "5ExtraPaths", "AnimalPath", "PerfectPath", "Coins500" } };
	/// <summary>
	/// Indexes match Prizes, well.wheelCostArray and well.wheelArray; the names also build object,
	/// button and message names.
	/// </summary>
	static readonly string[] Wheels = { "Low", "Medium", "High" };
	/// <summary>
	/// Serves both as the prizes' circle radius and as the winning slot's height, so the slot sits
	/// at the top of that circle.
	/// </summary>
	const float Radius = 1.5f;

	public static void Build()
	{
		// the camera looks at the wheels (x-y plane) from the front, so a drag over x spins them
		Cam("Main Camera", true).transform.position = new Vector3(0f, 0f, -10f);
		GameObject wellObject = Obj("WishingWell");
		WishingWell well = wellObject.Add<WishingWell>();
		GameObject ui = Obj("UI Root");

		well.wishingWellMenu = Obj("Wishing Well Menu", ui);
		well.descLocalization = Label(well.wishingWellMenu, "Well Description", key: "").GetComponent<UILocalize>();
		well.freeButton = Button(well.wishingWellMenu, "Free Spin Button", wellObject, "SpawnMediumWheel");
		well.normalButtons = Obj("Spin Buttons", ui);
		// For example, i = 1 gives "Medium Wheel Button", which sends SpawnMediumWheel, the same
		// message as the free spin button.
		for (int i = 0; i < 3; i++) Button(well.normalButtons, Wheels[i] + " Wheel Button", wellObject, "Spawn" + Wheels[i] + "Wheel");
		well.skipButton = Button(well.normalButtons, "Skip Button", wellObject, "Skip");
		Button(ui, "Store Button", wellObject, "ActivateStore");
		Button(ui, "Main Menu Button", wellObject, "MainMenu");
		well.info = Obj("Info", ui);
		Label(well.info, "Info Text", key: "");
		// An empty show list makes this a close button that only hides the info; the next line's
		// button only shows it.
		Nav(Button(well.info, "Info Close Button"), Objs(), well.info);
		Nav(Button(ui, "Info Button"), Objs(well.info));
		well.coinCounter = Label(ui, "Coin Counter").gameObject;
		well.coinCounter.Add<CoinCounter>();
		well.coinCounter.Add<BoxCollider>();
		well.NotEnoughGems = Label(ui, "Not Enough Gems", key: "").gameObject;
		well.NotEnoughGems.Add<StoreButtonReminder>().panelArray = new UIPanel[0];
		well.StoreTutorial = Label(ui, "Store Tutorial", key: "").gameObject;
		well.StoreTutotialArrow = Sprite(ui, "Store Tutorial Arrow", "arrow").gameObject;
		well.tutorial = Label(ui, "Spin Tutorial", key: "").gameObject;
		well.rainbow = Sprite(ui, "Rainbow", "rainbow").gameObject;

		GameObject kaia = Obj("Kaia", null, 3f, -2f, 0f);
		kaia.Add<AudioSource>();
		// WalkUp2Well sends BlendToIdle when its 1.5 second clip ends; the two idle clips loop.
		Animation kaiaAnim = Anim(kaia, Loop("idleWW"), Loop("WellIdle"), Clip("WalkUp2Well", 1.5f, "BlendToIdle"), Clip("WinYes", 1.5f), Clip("HeadScratchWW", 1.5f));
		kaia.Add<KaiaWishingWell>();
		SkinnedMeshRenderer face = Obj("KaiaFace", kaia).Add<SkinnedMeshRenderer>();
		face.sharedMaterial = new Material { mainTexture = new Texture2D(512, 512) };
		face.gameObject.Add<KaiaFaceControllerWW>();
		PlayVO vo = kaia.Add<PlayVO>();
		vo.SFXArray = System.Array.ConvertAll(new[] { "Yay 1", "Yay 2", "Yay 3", "Aww 1", "Aww 2" }, n => new AudioClip(n, 1f));
		well.kaia = kaia;

		// the win screens: the won icon flies to its place there; the screen with a description is for a
		// first-found item
		GameObject win = WinScreen(ui, "Win", out ItemIconSwapper winIcon, out GameObject winPos);
		// Called twice so the plain win screen and the first-found screen each get their own icon
		// swapper and icon position.
		GameObject winDesc = WinScreen(ui, "WinItemDesc", out ItemIconSwapper descIcon, out GameObject descPos);
		UILocalize descText = Label(winDesc, "WinItemDesc Text", key: "").GetComponent<UILocalize>();
		well.win = win;
		well.winDesc = winDesc;
		well.lose = Obj("Lose Screen", ui);
		Label(well.lose, "Lose Text", key: "");
		Nav(Button(well.lose, "Lose OK Button"), Objs(), well.lose);
		GameObject godRay = Sprite(ui, "God Ray", "godRay").gameObject;
		GameObject target = Obj("Well Target", ui);
		// Both placeholders hide both win screens, not just the one showing.
		GameObject placeholder = IconPlaceholder(ui, "Icon Placeholder", win, winDesc);
		GameObject placeholderDesc = IconPlaceholder(ui, "Icon Placeholder Desc", win, winDesc);

		// the wheels turn about the origin; the winning slot is the top of the circle
		well.panel = Obj("Wheel Panel");
		GameObject slot = Sprite(well.panel, "Winning Slot", "pointer").gameObject;
		slot.transform.position = new Vector3(0f, Radius, 0f);
		// The loop index w picks the wheel's name, prizes and cost, and requires wheelCostArray
		// and wheelArray to hold at least three entries.
		for (int w = 0; w < 3; w++)
		{
			GameObject wheel = Obj(Wheels[w] + " Wheel", well.panel);
			wheel.Add<AudioSource>();
			PlaySFX sfx = wheel.Add<PlaySFX>();
			sfx.SFXArray = new[] { new AudioClip("Click", 0.1f), new AudioClip("Win", 1f) };
			sfx.allowOverride = true;
			Spinner spinner = wheel.Add<Spinner>();
			spinner.spinner = Sprite(wheel, "Wheel Art", Wheels[w] + "Wheel").gameObject;
			spinner.itemArray = System.Array.ConvertAll(Prizes[w], p => Sprite(wheel, p, p).gameObject);
			CircularArrangement circle = wheel.Add<CircularArrangement>();
			circle.objectArray = spinner.itemArray;
			circle.objectCount = spinner.itemArray.Length;
			circle.radius = Radius;
			// The rigged target is each wheel's first prize: Coins10, Coins50 or Coins100.
			spinner.riggedTarget = spinner.itemArray[0];
			spinner.winningSlot = slot;
			spinner.spinnerButtons = well.normalButtons;
			spinner.winScreen = win;
			spinner.winScreenDesc = winDesc;
			spinner.winScreenDescText = descText;
			spinner.loseScreen = well.lose;
			spinner.coinCounter = well.coinCounter;
			spinner.iconSwapScript = winIcon;
			spinner.iconSwapScriptDesc = descIcon;
			spinner.iconPlaceholder = placeholder;
			spinner.iconPlaceholderDesc = placeholderDesc;
			spinner.iconLocalizationPos = winPos;
			spinner.iconLocalizationPosDesc = descPos;
			spinner.cost = well.wheelCostArray[w];
			spinner.godRay = godRay;
			spinner.wishingWellTarget = target;
			spinner.tutorial = well.tutorial;
			spinner.kaiaAnimation = kaiaAnim;
			// The wheel is stored already hidden, so only a Spawn message shows it.
			well.wheelArray[w] = wheel.Hidden();
		}
		// The panel is turned off only after all three wheels are built and hidden under it.
		well.panel.active = false;

		// These are hidden here rather than at creation so that each spinner and WishingWell field
		// is set before they go inactive.
		foreach (GameObject go in Objs(well.info, well.NotEnoughGems, well.StoreTutorial, well.StoreTutotialArrow, well.tutorial, well.rainbow, win, winDesc, well.lose, godRay, target, placeholder, placeholderDesc))
			go.Hidden();
	}

	/// <summary>
	/// Returns the screen, with its icon swapper and icon position through the out parameters.
	/// </summary>
	static GameObject WinScreen(GameObject ui, string name, out ItemIconSwapper icon, out GameObject iconPosition)
	{
		GameObject screen = Obj(name, ui);
		Animation anim = Anim(screen, Clip("WinPopUp", 0.5f), Clip("WinPopUp - Center Version", 0.5f));
		// WinPopUp is the default clip, and it does not play on its own; the center version is the
		// alternative.
		anim.clip = anim.GetClip("WinPopUp");
		anim.playAutomatically = false;
		screen.Add<OnEnable_SelectAnim>();
		icon = Sprite(screen, name + " Icon", "").gameObject.Add<ItemIconSwapper>();
		icon.uiSprite = icon.GetComponent<UISprite>();
		icon.uiLabel = Label(screen, name + " Count");
		icon.container = Obj(name + " Count Container", screen);
		// Each item name maps to a HUD sprite, e.g. "Shovel" gives "KQ_HUD_Shovel_00".
		icon.spriteNameArray = System.Array.ConvertAll(new[] { "Shovel", "GoldenShovel", "Bomb", "Torch", "GemFinder", "ExtraPath", "QuickPath", "AnimalRescue", "PerfectPath" }, n => "KQ_HUD_" + n + "_00");
		iconPosition = Obj(name + " Icon Position", screen);
		return screen;
	}

	// The won icon is added under it; tapping it collects the prize (Spinner.UpdateCounter) and closes the win screens.
	static GameObject IconPlaceholder(GameObject ui, string name, GameObject win, GameObject winDesc)
	{
		GameObject go = Obj(name, ui);
		go.Add<BoxCollider>();
		// The tap sends UpdateCounter with no number attached.
		SendCustomMessage collect = go.Add<SendCustomMessage>();
		collect.functionName = "UpdateCounter";
		collect.sendNumber = false;
		// The placeholder is in its own hide list, so it disappears with the win screens.
		Nav(go, Objs(), win, winDesc, go);
		return go;
	}
}
