// The scene builders the host registers, one per scene the code loads by name. Each creates only the
// objects the scene's scripts find by name or tag or hold in their fields, with blank art.
using System.IO;
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	/// <summary>The first scene: the asset loader.</summary>
	public const string First = "KQAssetLoader";

	public static void Register()
	{
		// the blank expansion file the asset loader looks for
		string obb = GooglePlayDownloader.GetExpansionFilePath();
		Directory.CreateDirectory(obb);
		if (GooglePlayDownloader.GetMainOBBPath(obb) == null) File.WriteAllBytes(obb + "/main.1.game.obb", new byte[0]);

		Engine.RegisterScene(First, AssetLoader);
		Engine.RegisterScene("UnlockChecker", UnlockChecker);
		Engine.RegisterScene("KaiasQuest", Bootstrap);
		RegisterMenuScenes();
		RegisterLevelScenes();
	}

	// the main menu, wishing well and intro scenes (MenuScenes.cs); the HUD and the levels (LevelScenes.cs)
	static partial void RegisterMenuScenes();
	static partial void RegisterLevelScenes();

	static void AssetLoader()
	{
		Cam("Main Camera", true);
		KQAssetLoader loader = Obj("KQAssetLoader").Add<KQAssetLoader>();
		loader.LoadingScreen = Obj("Loading Screen");
		loader.LoadingBar = Sprite(loader.LoadingScreen, "Loading Bar", "bar").transform;
		loader.DownloadScreen = Obj("Download Screen").Hidden();
		loader.WiFiNotice = Label(loader.DownloadScreen, "WiFi Notice", key: "Download_WiFi").gameObject.Hidden();
		loader.DownloadButton = Button(loader.DownloadScreen, "Download Button", loader.gameObject, "StartDownload").Hidden();
	}

	// Reads the build settings (free or paid) before anything else, then goes on to the main menu; the
// achievements get their popups.
	static void UnlockChecker()
	{
		Cam("Main Camera", true).gameObject.Add<CameraFade>();
		Obj("GlobalSettings").Add<GlobalSettings>();
		GameObject splash = Obj("Splash");
		splash.Add<OnEnable_DeactivateAfterDelay>().delay = 1f;
		splash.Add<OnDisable_LoadLevel>().levelID = 0;
		AchievementPopups();
	}

	// Loaded before every scene by KQSceneManager: the loading screen, which stays across loads (its camera
	// draws the pane, tips and continue button, so they show while LoadingScreen has it on), and the
	// listener the device tells of the app's pause and resume.
	static void Bootstrap()
	{
		Obj("KQSceneManager").Add<KQSceneManager>();
		GameObject root = Obj("LoadingScreen");
		LoadingScreen screen = root.Add<LoadingScreen>();
		GameObject cam = screen.camera = Cam("Loading Camera", false, root).gameObject;
		screen.loadingPane = Obj("Loading Pane", cam);
		Sprite(screen.loadingPane, "LoadingBarGraphic", "bar");
		screen.tipsScreen = Obj("Tips", cam);
		Label(screen.tipsScreen, "Tips Label", key: "").gameObject.Add<LoadingTips>();
		screen.tipsScreen.Hidden();
		screen.continueButton = Button(cam, "Continue Button", root, "DestroyLoadScreen").Hidden();
		Obj("BackButtonListener").Add<BackButtonListener>();
		Obj("PauseResumeListener").Add<PauseResumeListener>();
	}
}
