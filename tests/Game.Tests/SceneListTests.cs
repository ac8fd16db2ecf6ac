// J2 scene switch: KQSceneManager.LoadScene by name and by id through SceneList and the bootstrap scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a new instance, so the constructor runs before every test: it resets the engine,
/// registers the four scenes and routes Debug output into log, and Dispose sends Debug output back
/// to the console.
/// </summary>
public class SceneListTests : IDisposable
{
	/// <summary>
	/// The scene build callbacks append their names here in the order they run, so a test can check
	/// which scenes were built and in what order.
	/// </summary>
	readonly List<string> built = new List<string>();
	readonly List<string> log = new List<string>();

	public SceneListTests()
	{
		Engine.Reset();
		// Only this scene adds a KQSceneManager, and a load by name is expected to build
		// KaiasQuest before the requested level.
		Engine.RegisterScene("KaiasQuest", () => { built.Add("KaiasQuest"); new GameObject("SceneManager").AddComponent<KQSceneManager>(); });
		// These three are the only level scenes that can be built; loading any other name leaves
		// built unchanged.
		foreach (string name in new[] { "MainMenu_ngui", "WishingWell", "Box_Edges_08" })
			Engine.RegisterScene(name, () => built.Add(name));
		// Capturing Debug output lets the tests look for the "Warning:" lines that a failed lookup
		// writes.
		Debug.Sink = log.Add;
	}

	public void Dispose() { Debug.Sink = Console.WriteLine; }

	[Fact]
	public void LayoutFollowsTheLevelNaming()
	{
		string[] scenes = SceneList.GetScenes();
		Assert.Equal(103, scenes.Length);
		Assert.Equal(new[] { "MainMenu_ngui", "introScene_3D", "WishingWell" }, scenes[..3]);
		// The range 3..19 excludes 19, so it covers the sixteen Box ids 3 to 18.
		Assert.Contains("Box_Edges_08", scenes[3..19]);
		string[] types = { "Box", "Light", "Ice", "Wind", "PushableMirror", "BonusLevel" };
		for (int id = 3; id < 103; id++)
		{
			string[] parts = scenes[id].Split('_');
			// Worked example: ids 3 to 18 give (id - 3) / 16 = 0, "Box". Id 19 gives 1, "Light".
			// Id 82 gives 4, "PushableMirror". Ids 83 to 102 are all "BonusLevel".
			Assert.Equal(types[id < 83 ? (id - 3) / 16 : 5], parts[0]);
			Assert.Equal(3, parts.Length);
			Assert.True(int.Parse(parts[2]) > 0);
		}
	}

	[Fact]
	public void LoadByNameAnyCaseAndById()
	{
		KQSceneManager.LoadScene("WishingWell");
		Engine.Run(0.5f);
		Assert.Equal(new[] { "KaiasQuest", "WishingWell" }, built);
		Assert.Equal("WishingWell", KQSceneManager.LoadedLevelName);
		Assert.Equal(2, KQSceneManager.LoadedLevelID);
		// Once the level has loaded, no KQSceneManager object is expected to remain in the scene.
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(KQSceneManager)));

		KQSceneManager.LoadScene(10);
		Engine.Run(0.5f);
		Assert.Equal("Box_Edges_08", built[built.Count - 1]);
		Assert.Equal("Box_Edges_08", KQSceneManager.LoadedLevelName);
		Assert.Equal(10, KQSceneManager.LoadedLevelID);
		Assert.Equal("WishingWell", KQSceneManager.LastLoadedLevelName);

		// The casing differs from the registered "MainMenu_ngui". The lookup must still match
		// without a warning and resolve to id 0.
		KQSceneManager.LoadScene("mainmenu_NGUI");
		Assert.DoesNotContain(log, l => l.StartsWith("Warning"));
		Engine.Run(0.5f);
		Assert.Equal(0, KQSceneManager.LoadedLevelID);
	}

	[Fact]
	public void UnknownNameOrIdLogsAWarningAndLoadsNothing()
	{
		KQSceneManager.LoadScene("NoSuchLevel");
		// Id 103 equals the scene count, so it is one past the last valid id, 102.
		KQSceneManager.LoadScene(103);
		Engine.Run(0.5f);
		Assert.Empty(built);
		Assert.Contains("Warning: Can't find scene with name: 'NoSuchLevel'", log);
		Assert.Contains("Warning: Can't find scene with id: '103'", log);
	}
}
