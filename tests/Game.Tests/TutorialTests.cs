// J37 tutorials: level 1's tutorial through the host's scenes, its skip button and the second visit.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : IDisposable
{
	/// <summary>
	/// Restores the static flag that the skip test turns off.
	/// </summary>
	public void Dispose() { Tutorial.TutorialActive = true; }

	/// <summary>
	/// Returns null for a hidden label instead of throwing.
	/// </summary>
	static string Text(string name) { GameObject go = GameHost.Visible(name); return go == null ? null : go.GetComponent<UILabel>().text; }

	[Fact]
	public void LevelOneTutorialWalksTheGhostThenEndsWhenTheDogIsRescued()
	{
		TestGame.Level(3);
		Engine.Run(2.5f);
		Assert.Equal("Tutorial_DrawPath", Text("Tutorial/Label"));
		GameObject hand = GameHost.Visible("Tutorial Hand");
		Engine.Run(0.5f);
		// Half a second into the demo, the hand is moving between x = 0 and x = 4.
		Assert.InRange(hand.transform.position.x, 0.01f, 3.99f);
		Engine.Run(2f);
		// Two seconds later, the ghost has walked to (4,0,0) and left three straight trail pieces
		// and a tail, sorted here by name.
		Assert.Equal(new Vector3(4, 0, 0), GameObject.FindWithTag("Ghost Kaia").transform.position);
		string[] trail = UnityEngine.Object.FindObjectsOfType<GameObject>().Select(g => g.name).Where(n => n.StartsWith("Trail ") && n.EndsWith("(Clone)")).OrderBy(n => n).ToArray();
		Assert.Equal(new[] { "Trail Straight(Clone)", "Trail Straight(Clone)", "Trail Straight(Clone)", "Trail Tail(Clone)" }, trail);

		// The drag runs from (0,0) up to row 1 and back down to (4,0); the rescue tip then
		// replaces the draw tip, and the hand goes away.
		GameHost.Do("drag 0,0 1,0 1,1 2,1 3,1 4,1 4,0");
		Assert.Equal("Tutorial_RescueDog", Text("Tutorial/Label"));
		Assert.Null(GameHost.Visible("Tutorial Hand"));
		Engine.Run(1f);
		Assert.Null(GameObject.Find("dotsparent"));
		Engine.Run(1f);
		// Once the dog is reached, the tutorial label and skip button are gone; the second star
		// shows, and the level's tutorial key is saved.
		Assert.True(GameManager.Instance.gotAnimal);
		Assert.Null(GameHost.Visible("Tutorial/Label"));
		Assert.Null(GameHost.Visible("Skip Tutorial Button"));
		Engine.Run(6f);
		Assert.NotNull(GameHost.Visible("New Star 2"));
		Assert.True(IOSDocumentPrefs.HasKey("Box_Level01_03_tutorial"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// an image for the first step only: the next step, a pause and the end go on without one
	public void TutorialWithAnImageForItsFirstStepOnlyRunsToItsEnd()
	{
		TestGame.Level(3);
		// Only the first step gets an image, so the later steps must run without one.
		GameObject.Find("Tutorial").GetComponent<Tutorial>().tutorialImageWidgetArray = new[] { new GameObject("Tutorial Image") };
		Engine.Run(5f);
		GameHost.Do("drag 0,0 1,0 1,1 2,1 3,1 4,1 4,0");
		Assert.Equal("Tutorial_RescueDog", Text("Tutorial/Label"));
		// Pausing and resuming in the middle of the tutorial must not stop it from finishing.
		GameHost.Click("Pause Button");
		GameHost.Click("Resume Button");
		Engine.Run(2f);
		Assert.True(GameManager.Instance.gotAnimal);
		Assert.Null(GameHost.Visible("Tutorial/Label"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SkipButtonHidesAndShowsTheTutorialAndASecondVisitStartsWithTipsOff()
	{
		TestGame.Level(3);
		Engine.Run(2.5f);
		GameHost.Click("Skip Tutorial Button");
		Assert.False(Tutorial.TutorialActive);
		Assert.Null(GameHost.Visible("Tutorial/Label"));
		// While tips are off, the button offers to turn them on, and the ghost's body is hidden.
		Assert.Equal("PauseMenu_TipsOn", Text("Skip Tutorial Button/Label"));
		GameObject ghost = GameObject.FindWithTag("Ghost Kaia");
		Assert.False(ghost.transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaBody").GetComponent<SkinnedMeshRenderer>().enabled);
		GameHost.Click("Skip Tutorial Button");
		Assert.Equal("Tutorial_DrawPath", Text("Tutorial/Label"));
		Assert.Equal("PauseMenu_TipsOff", Text("Skip Tutorial Button/Label"));

		// The flag is static, so reloading the level keeps the tutorial off.
		KQSceneManager.LoadScene(3);
		Engine.Run(5f);
		Assert.False(Tutorial.TutorialActive);
		Assert.Null(GameHost.Visible("Tutorial/Label"));
		Assert.Equal("PauseMenu_TipsOn", Text("Skip Tutorial Button/Label"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShovelTutorialGivesAShovelWhoseFirstDigFindsThePerfectPath()
	{
		TestGame.Level(10);
		// The level starts with one item in slot 0; after the dig it is spent, and slot 8 counts
		// one.
		Assert.Equal(1, DR.Inventory[0]);
		Engine.Run(2.5f);
		Assert.Equal("Tutorial_Shovel", Text("Tutorial/Label"));
		GameHost.Click("Item Button");
		Engine.Run(3f);
		Assert.Equal(0, DR.Inventory[0]);
		Assert.Equal(1, DR.Inventory[8]);
		Assert.Empty(Engine.Exceptions);
	}
}
