// The menu scenes: the main menu (MainMenuScene.cs), the wishing well (WishingWellScene.cs) and the intro
// before level 1, with the small helpers their builders share.
using UnityEngine;
using static Kit;
using static MenuKit;

public static partial class Scenes
{
	static partial void RegisterMenuScenes()
	{
		Engine.RegisterScene("MainMenu_ngui", MainMenuScene.Build);
		Engine.RegisterScene("introScene_3D", IntroScene);
		Engine.RegisterScene("WishingWell", WishingWellScene.Build);
	}

	// The intro before level 1 (MainMenuManager.LoadLevel(3)): a camera flight whose end, or a tap on the
	// skip button, plays the comic (LevelOneMovie) and goes on to level 1 (id 3). It also holds developer
	// tools: an AnimationViewer whose GUI buttons replay the flight, a CallbackExample the flight's first
	// event calls back (its whoosh), a TestSimpleAnim playing Kaia's walk-up, and a trace on the skip button.
	static void IntroScene()
	{
		MusicPlayer(null, "Intro Music");
		GameObject intro = Obj("Intro Camera");
		intro.Add<Camera>();
		LevelOneMovie movie = intro.Add<LevelOneMovie>();
		movie.LevelID = 3;
		AnimationClip flight = Clip("intro", 5f, "PlayMovie");
		flight.AddEvent(new AnimationEvent { time = 0f, functionName = "PlaySound", stringParameter = "0.8" });
		intro.Add<Animation>().clip = flight;
		movie.DisableTarget = Button(null, "Skip Intro Button", intro, "PlayMovie");
		movie.DisableTarget.Add<OnEnable_Trace>();
		intro.Add<AudioSource>().clip = new AudioClip("whoosh", 2f);
		intro.Add<CallbackExample>();
		intro.Add<AnimationViewer>().anim = intro.animation;
		GameObject kaia = Obj("Intro Kaia");
		TestSimpleAnim walk = kaia.Add<TestSimpleAnim>();
		walk.AnimComponent = LevelKit.KaiaModel(kaia);
		walk.AnimClip = new AnimationClip("Intro", 2.5f);
	}
}

/// <summary>Helpers of the menu scene builders.</summary>
public static class MenuKit
{
	public static GameObject[] Objs(params GameObject[] list) { return list; }

	/// <summary>A UIButtonActivateObject (or a subclass) on go: the objects its click shows and hides.</summary>
	public static T Nav<T>(GameObject go, GameObject[] show, params GameObject[] hide) where T : UIButtonActivateObject
	{
		T nav = go.Add<T>();
		nav.objectToActivateArray = show;
		nav.objectToDeactivateArray = hide;
		return nav;
	}

	public static UIButtonActivateObject Nav(GameObject go, GameObject[] show, params GameObject[] hide)
	{
		return Nav<UIButtonActivateObject>(go, show, hide);
	}

	/// <summary>A button with a UIImageButton (normal sprite = its name) and a UIButtonSound, as the menu scripts read them.</summary>
	public static GameObject ImageButton(GameObject parent, string name, GameObject target = null, string function = null)
	{
		GameObject go = Kit.Button(parent, name, target, function);
		UIImageButton image = go.Add<UIImageButton>();
		image.normalSprite = image.hoverSprite = image.disabledSprite = name;
		image.pressedSprite = name + "DOWN";
		go.Add<UIButtonSound>();
		return go;
	}

	/// <summary>A clip that plays once; at its end it sends the given functions (animation events).</summary>
	public static AnimationClip Clip(string name, float length, params string[] endEvents)
	{
		AnimationClip clip = new AnimationClip(name, length);
		foreach (string f in endEvents) clip.AddEvent(new AnimationEvent { time = length, functionName = f });
		return clip;
	}

	public static AnimationClip Loop(string name)
	{
		AnimationClip clip = new AnimationClip(name, 1f);
		clip.wrapMode = WrapMode.Loop;
		return clip;
	}

	public static Animation Anim(GameObject go, params AnimationClip[] clips)
	{
		Animation anim = go.Add<Animation>();
		foreach (AnimationClip c in clips) anim.AddClip(c, c.name);
		return anim;
	}

	/// <summary>The music player: an AudioManager with its looping AudioSource and one clip per track.</summary>
	public static GameObject MusicPlayer(GameObject parent, params string[] tracks)
	{
		GameObject go = Obj("Audio", parent);
		AudioSource source = go.Add<AudioSource>();
		source.loop = true;
		AudioManager audio = go.Add<AudioManager>();
		audio.myAudioSource = source;
		audio.musicArray = System.Array.ConvertAll(tracks, t => new AudioClip(t, 60f));
		source.clip = audio.musicArray[0];
		return go;
	}

	/// <summary>A prefab: one sprite, named as its sprite.</summary>
	public static GameObject IconPrefab(string name)
	{
		return Engine.Asset(() => Sprite(null, name, name).gameObject);
	}
}
