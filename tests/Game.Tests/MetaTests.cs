// J38 pop-ups and messages, J39 audio and settings, J40 localization helpers, J42 analytics/ads/platform,
// J43 movies and credits, J44 developer tools: each through the host's scenes and input.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MetaTests : IDisposable
{
	readonly List<string> log = new List<string>();

	public MetaTests() { Tutorial.TutorialActive = true; Debug.Sink = line => { log.Add(line); }; }

	public void Dispose() { Debug.Sink = Console.WriteLine; }

	/// <summary>Plays frames until cond holds (true) or seconds have passed (false).</summary>
	static bool Within(float seconds, Func<bool> cond)
	{
		for (float t = 0f; t < seconds; t += Engine.FrameTime)
		{
			if (cond()) return true;
			Engine.Step();
		}
		return cond();
	}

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
		Assert.True(Within(3f, () => tutorial.enabled));
		Assert.False(error.enabled);
		Tap(new Vector2(100f, 100f));
		Assert.False(tutorial.enabled);
		Assert.Equal(0, GameObject.Find("Tutorial").GetComponent<Tutorial>().tutorialIndex);

		GameHost.Do("drag 0,0 0,1 1,1 2,1 3,1 4,1 4,2");
		Assert.True(Within(5f, () => error.enabled));
		Assert.Equal("Tutorial_DrawFromKaia", GameHost.Visible("Input Error Message/Label").GetComponent<UILabel>().text);
		Assert.True(Within(2.5f, () => !error.enabled));
		Assert.Equal(2, IOSDocumentPrefs.GetInt("InputError"));

		IOSDocumentPrefs.SetInt("InputError", 3);
		KQSceneManager.LoadScene(3);
		Assert.False(Within(4f, () => GameHost.Visible("Input Error Message/Label") != null));
		Assert.Empty(Engine.Exceptions);
	}
}
