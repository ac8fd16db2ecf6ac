// J38 pop-ups and messages, J39 audio and settings, J40 localization helpers, J42 analytics/ads/platform,
// J43 movies and credits, J44 developer tools: each through the host's scenes and input.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The log capture works as in MenuTests: the constructor routes Debug.Sink into log, and Dispose
/// restores the console and clears the answers for AndroidJavaObject.
/// </summary>
public class MetaTests : IDisposable
{
	readonly List<string> log = new List<string>();

	public MetaTests() { Debug.Sink = line => { log.Add(line); }; }

	public void Dispose() { Debug.Sink = Console.WriteLine; AndroidJavaObject.Answers.Clear(); }

	/// <summary>Plays frames until cond holds (true) or seconds have passed (false).</summary>
	static bool Within(float seconds, Func<bool> cond)
	{
		// Time advances by Engine.FrameTime per step, so seconds caps the frame count. With a 0.02
		// s frame time, Within(1f, ...) steps about 50 frames at most. cond is checked before each
		// step and once more at the end, so even a zero duration evaluates it once.
		for (float t = 0f; t < seconds; t += Engine.FrameTime)
		{
			if (cond()) return true;
			Engine.Step();
		}
		return cond();
	}

	/// <summary>
	/// Press and release fall on separate frames, so one frame sees the button down and the next
	/// sees it up.
	/// </summary>
	static void Tap(Vector2 screen)
	{
		Input.mousePosition = screen;
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Step();
	}

	[Fact]	// J38: the HUD's windows queue in WindowManager; a tap skips a skippable one; the input error shows thrice
	public void WindowsQueueTapsSkipAndTheInputErrorShowsAtMostThreeTimes()
	{
		TestGame.Level(3);
		UIPanel error = GameObject.Find("Input Error Message").GetComponent<UIPanel>();
		UIPanel tutorial = GameObject.Find("Tutorial").GetComponent<UIPanel>();
		// The tutorial panel must come up within 3 s. A single tap anywhere then hides it without
		// advancing tutorialIndex.
		Assert.True(Within(3f, () => tutorial.enabled));
		Assert.False(error.enabled);
		Tap(new Vector2(100f, 100f));
		Assert.False(tutorial.enabled);
		Assert.Equal(0, GameObject.Find("Tutorial").GetComponent<Tutorial>().tutorialIndex);

		GameHost.Do("drag 0,0 0,1 1,1 2,1 3,1 4,1 4,2");
		// This drag breaks a path rule, so the input error panel must appear within 5 s with the
		// Tutorial_DrawFromKaia text and hide again within 2.5 s.
		Assert.True(Within(5f, () => error.enabled));
		Assert.Equal("Tutorial_DrawFromKaia", GameHost.Visible("Input Error Message/Label").GetComponent<UILabel>().text);
		Assert.True(Within(2.5f, () => !error.enabled));
		Assert.Equal(3, IOSDocumentPrefs.GetInt("InputError"));	// the hint took two, on the HUD's two HUDLoaded

		// With the counter already at 3, a reloaded level must not show the input error at all
		// over 4 s.
		IOSDocumentPrefs.SetInt("InputError", 3);
		KQSceneManager.LoadScene(3);
		Assert.False(Within(4f, () => GameHost.Visible("Input Error Message/Label") != null));

		UIPanel first = null, second = null;	// two timed windows in turn
		// Both panels are created inside Engine.Build and queued with the same 1 s duration.
		// Second only turns on after first's time is up, and then it turns off within another 1.5
		// s.
		Engine.Build(() => { first = new GameObject("First").AddComponent<UIPanel>(); second = new GameObject("Second").AddComponent<UIPanel>(); });
		WindowManager.AddToList(first, 1f, false);
		WindowManager.AddToList(second, 1f, false);
		Assert.True(Within(1.5f, () => second.enabled));
		Assert.True(Within(1.5f, () => !second.enabled));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J39: sliders at their ends switch the sound off and on; the volume, the world's music, app pause
	public void VolumeSlidersAtTheirEndsToggleTheSoundAndALevelPlaysItsWorldsMusic()
	{
		TestGame.Start();
		GameHost.Click("Options Button");
		AudioSource menuMusic = AudioManager.Instance.myAudioSource;
		// A drag of -300 pushes the music slider to its end. That stops the menu music, saves
		// Music as "False" and swaps the toggle sprite to off.
		GameHost.Do("drag Music Slider -300");
		Assert.False(menuMusic.isPlaying);
		Assert.Equal("False", IOSDocumentPrefs.GetString("Music"));
		Assert.Equal("KQ_HUD_musicOff_00", GameHost.Visible("Music Toggle/Background").GetComponent<UISprite>().spriteName);
		GameHost.Do("drag Music Slider 300");
		Assert.True(menuMusic.isPlaying);
		// Dragging the slider back to its top end restores the music at 0.99. A further drag of
		// -99 leaves the source at 0.495, half of that.
		Assert.Equal(0.99f, AudioManager.MusicVolume, 3);
		Assert.Equal("KQ_HUD_musicOn_00", GameHost.Visible("Music Toggle/Background").GetComponent<UISprite>().spriteName);
		GameHost.Do("drag Music Slider -99");
		Assert.Equal(0.495f, menuMusic.volume, 3);
		GameHost.Do("drag SFX Slider -300");
		Assert.False(AudioManager.sfx);

		// The level brings its own AudioManager and source. Its clip is the Box entry of
		// musicArray, played at the 0.495 volume carried over from the menu.
		KQSceneManager.LoadScene(3);
		Engine.Run(2f);
		AudioManager level = AudioManager.Instance;
		Assert.NotSame(menuMusic, level.myAudioSource);
		Assert.Same(level.musicArray[(int)LevelType.Box], level.myAudioSource.clip);
		Assert.True(level.myAudioSource.isPlaying);
		Assert.Equal(0.495f, level.myAudioSource.volume, 3);
		// Turning the object off and on again must not change the volume.
		level.gameObject.active = false;
		level.gameObject.active = true;
		Assert.Equal(0.495f, level.myAudioSource.volume, 3);
		// SFX was switched off above, so the voice source gets no clip.
		Assert.Null(GameObject.Find("Kaia VO").audio.clip);

		GameHost.Do("pause");
		Assert.Equal(0f, AudioListener.volume);
		GameHost.Do("resume");
		Assert.Equal(1f, AudioListener.volume);
		// When this path completes the level, the clip switches to entry 6 of musicArray within 4
		// s.
		GameHost.Do("drag 0,0 1,0 2,0 3,0 4,0");
		Engine.Run(4f);
		Assert.Same(level.musicArray[6], level.myAudioSource.clip);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J39: with sound on, Kaia's voice greets the level; a fading sound fades from the music volume and stops
	public void VoiceAtLevelStartAndAFadingSound()
	{
		TestGame.Level(3);
		// With the default settings the voice clip sfx23 is loaded at level start.
		Assert.Equal("sfx23", GameObject.Find("Kaia VO").audio.clip.name);

		AudioSource source = null;
		// The object combines a 10 s clip, a PlaySFX with fade on, and a disabled FadeAudio set to
		// disable itself when done.
		Engine.Build(() =>
		{
			GameObject go = new GameObject("Gust");
			source = go.AddComponent<AudioSource>();
			PlaySFX sfx = go.AddComponent<PlaySFX>();
			sfx.SFXArray = new[] { new AudioClip("gust", 10f) };
			sfx.fade = true;
			FadeAudio fade = go.AddComponent<FadeAudio>();
			fade.enabled = false;
			fade.disableOnFinish = true;
		});
		source.GetComponent<PlaySFX>().PlayAudio(0);
		Engine.Run(9f);
		// Nine seconds in, the source plays at about half the music volume, to one decimal place.
		// About a second later it has stopped and FadeAudio has switched itself off.
		Assert.Equal(AudioManager.MusicVolume / 2f, source.volume, 1);
		Engine.Run(1.2f);
		Assert.False(source.isPlaying);
		Assert.False(source.GetComponent<FadeAudio>().enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J40: the level title from the loaded level; positions and scales that follow the language
	public void LevelTitleAndLanguageDependentPositionsAndScales()
	{
		TestGame.Level(20);
		Assert.Equal("2.2 Desert_Level02", GameHost.Visible("Level Title").GetComponent<UILabel>().text);
		LocalizePosition moved = null;
		UILocalizeScale tips = null;
		UILocalizePosition german = null, korean = null;
		// The components are built with their default arrays, and only entry 2 is filled. Korean
		// is left at the defaults to show that an unset entry gives zero.
		Engine.Build(() =>
		{
			moved = new GameObject("Moved").AddComponent<LocalizePosition>();
			moved.EnglishPos = new Vector3(1f, 0f, 0f);
			moved.NonEnlighPos = new Vector3(2f, 0f, 0f);
			german = new GameObject("German").AddComponent<UILocalizePosition>();
			german.languagePositionPairArray[2].position = new Vector3(0f, 3f, 0f);
			korean = new GameObject("Korean").AddComponent<UILocalizePosition>();
			tips = new GameObject("Tips").AddComponent<UILocalizeScale>();
			tips.languageScalePairArray[2].scale = new Vector3(0.8f, 0.8f, 1f);
		});
		// In English, the LocalizePosition uses EnglishPos, and the UILocalizePosition stays at
		// zero.
		Assert.Equal(new Vector3(1f, 0f, 0f), moved.transform.localPosition);
		Assert.Equal(Vector3.zero, german.transform.localPosition);

		// Setting the language takes effect with no engine step in between; the assertions follow
		// right after the assignment.
		Localization.instance.currentLanguage = "German";
		Assert.Equal(new Vector3(2f, 0f, 0f), moved.transform.localPosition);
		Assert.Equal(new Vector3(0f, 3f, 0f), german.transform.localPosition);
		Assert.Equal(Vector3.zero, korean.transform.localPosition);
		Assert.Equal(new Vector3(0.8f, 0.8f, 1f), tips.transform.localScale);
		// Localization.instance is shared, so the language is reset to English for later tests.
		Localization.instance.currentLanguage = "English";
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J42: analytics events reach the reporting SDK with their parameters; the menu's ad, callback, reporting and version calls
	public void AnalyticsEventsCarryTheirParametersAndMenuButtonsCallTheSdk()
	{
		TestGame.Level(3);
		// This path finishes level 1 without the animal. So Time Star and Completed Level events
		// are logged, but Animal Star is not.
		GameHost.Do("drag 0,0 1,0 2,0 3,0 4,0");
		Engine.Run(6f);
		Assert.Contains("[BFGAdController] stop()", log);
		Assert.Contains("[Android] sharedInstance.logEvent(Time Star, {Grasslands=Level01})", log);
		Assert.Contains("[Android] sharedInstance.logEvent(Completed Level, {Grasslands=Level01})", log);
		Assert.DoesNotContain("[Android] sharedInstance.logEvent(Animal Star, {Grasslands=Level01})", log);

		OnClick_SetScreenType.LastScreen = 0;	// as at start-up: the store's back button leads to the title panel
		KQSceneManager.LoadScene(0);
		Engine.Run(2f);
		// The log is cleared so only the button clicks' output is compared.
		log.Clear();
		foreach (string button in new[] { "More Games Button", "Store Button", "Store Menu - Back Button", "Unlock Now Button", "Paywall Back Button", "Options Button", "Support Button" })
			GameHost.Click(button);
		// Only lines starting with "[B" or "[Android] AndroidGame" are kept, in click order. The
		// store back button and the Options button add none.
		Assert.Equal(new[] { "[BigFishCallbacks] ShowMoreGames()", "[BFGAdController] pause()", "[BFGAdController] resume()", "[Android] AndroidGameReporting.logPaywallShown()", "[Android] AndroidGameReporting.logUnlockNowClicked()", "[BigFishCallbacks] ShowSupport()" },
			log.FindAll(l => l.StartsWith("[B") || l.StartsWith("[Android] AndroidGame")));
		Assert.Equal("1.0.0.0", GameHost.Visible("Version Label").GetComponent<UILabel>().text);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Shared start for the intro tests: from the menu into level 1-1, then one second of play, by
	/// which point the intro scene must be loaded.
	/// </summary>
	static void IntoTheIntro()
	{
		TestGame.Start();
		foreach (string button in new[] { "Play Button", "1. Grasslands Button", "Level 1-1" }) GameHost.Click(button);
		Engine.Run(1f);
		Assert.Equal("introScene_3D", KQSceneManager.LoadedLevelName);
	}

	[Fact]	// J43: the intro flight ends in the comic and level 1; the credits movie brings the menu back in its credits state
	public void IntroEndsInTheComicAndTheCreditsMovieShowsTheCreditsThenTheTitle()
	{
		IntoTheIntro();
		// Left alone for five seconds, the intro plays the comic movie, turns the skip button off
		// and lands in Box_Level01_03.
		Engine.Run(5f);
		Assert.Contains("[Handheld] movie introComic.mp4", log);
		Assert.Contains("Skip Intro Button: OnDisable.", log);
		Assert.Equal("Box_Level01_03", KQSceneManager.LoadedLevelName);

		KQSceneManager.LoadScene(0);
		Engine.Run(3f);
		GameHost.Click("Options Button");
		GameHost.Click("Credits Button");
		// The credits movie hides the menu, shows the credits text and plays the "Credits Music"
		// clip. Ten seconds later the play button is back and the text is gone.
		Engine.Run(2f);
		Assert.Contains("[Handheld] movie credits.mp4", log);
		Assert.NotNull(GameHost.Visible("Credits Text"));
		Assert.Null(GameHost.Visible("Play Button"));
		Assert.Equal("Credits Music", AudioManager.Instance.myAudioSource.clip.name);
		Engine.Run(10f);
		Assert.Null(GameHost.Visible("Credits Text"));
		Assert.NotNull(GameHost.Visible("Play Button"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J44: the intro's developer tools (a GUI button pressed by the mouse); the moves-left bubble while drawing
	public void IntroDeveloperToolsAndTheMovesLeftBubble()
	{
		IntoTheIntro();
		Assert.Contains("Skip Intro Button: OnEnable.", log);
		Assert.Contains("called back", log);
		GameObject intro = GameObject.Find("Intro Camera");
		Assert.True(intro.audio.isPlaying);
		Assert.Equal(0.8f, intro.audio.volume);
		Assert.True(GameObject.Find("Intro Kaia").GetComponentInChildren<Animation>().IsPlaying("Intro"));
		// GUI.LastFrameTexts holds the labels drawn last frame. The tap below leaves them
		// unchanged, while clicking "intro" changes the label and starts the intro animation.
		Assert.Equal(new[] { "[intro]" }, GUI.LastFrameTexts);
		Tap(new Vector2(300f, Screen.height - 35f));
		Assert.Equal(new[] { "[intro]" }, GUI.LastFrameTexts);
		GameHost.Click("intro");
		Assert.Equal(new[] { "[-> intro]" }, GUI.LastFrameTexts);
		Assert.True(intro.animation.IsPlaying("intro"));

		KQSceneManager.LoadScene(3);
		Engine.Run(2.5f);
		Camera cam = Camera.main;
		Input.mousePosition = cam.WorldToScreenPoint(Vector3.zero);
		Input.SetMouseButton(0, true);
		// The button is held while the pointer moves out in steps of a quarter tile, to x = 2. The
		// bubble shows "8" during the drag and is gone 0.2 s after release.
		for (int x = 1; x <= 8; x++)
		{
			Input.mousePosition = cam.WorldToScreenPoint(new Vector3(x / 4f, 0f, 0f));
			Engine.Step();
		}
		Assert.Contains("8", GUI.LastFrameTexts);
		Input.SetMouseButton(0, false);
		Engine.Run(0.2f);
		Assert.DoesNotContain("8", GUI.LastFrameTexts);
		Assert.Empty(Engine.Exceptions);
	}
}
