// J9-J16, J26, J27 through the host's level scenes: level start, camera, drawing, walking, rejected moves
// and falls, boxes and plates, ice, wind, undo and pause.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests
{
	static GameObject Kaia { get { return GameObject.Find("Kaia Player"); } }
	static KaiaSimpleMoveController Walker { get { return Kaia.GetComponent<KaiaSimpleMoveController>(); } }
	static Vector3 Tile(float x, float z) { return new Vector3(x, 0f, z); }
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

	/// <summary>The log lines the game prints while act runs.</summary>
	static List<string> Log(System.Action act)
	{
		List<string> lines = new List<string>();
		System.Action<string> sink = Debug.Sink;
		Debug.Sink = lines.Add;
		try { act(); }
		finally { Debug.Sink = sink; }
		return lines;
	}

	[Fact]	// J9
	public void LevelStartLoadsTheHudAndAsksForARatingOnceAtLevelFive()
	{
		TestGame.Level(7);
		Assert.Equal("1 . 5 Level05", GameObject.Find("Level Name Label").GetComponent<UILabel>().text);
		Assert.True(Kaia.GetComponent<KaiaDrawPathInput>().enabled);
		Assert.True(Camera.main.GetComponent<ScrollCameraScript>().enabled);
		Assert.Equal(1, IOSDocumentPrefs.GetInt("Level_7_unlocked", 0));
		Assert.Equal(7, IOSDocumentPrefs.GetInt("RatingsPopUp", 0));
		Assert.DoesNotContain(Log(() => { KQSceneManager.LoadScene(7); Engine.Run(2f); }), l => l.Contains("-> RatingsPopUp"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J9: the paid version asks at the first level of worlds 2-5
	public void PaidVersionAsksForARatingInWorldTwo()
	{
		TestGame.Level(7, paid: true);
		Assert.Equal(0, IOSDocumentPrefs.GetInt("RatingsPopUp", 0));
		KQSceneManager.LoadScene(19);
		Engine.Run(2f);
		Assert.Equal(19, IOSDocumentPrefs.GetInt("RatingsPopUp", 0));
	}

	[Fact]	// J9
	public void KaiaWearsHerCostumeOnlyWhenOwned()
	{
		TestGame.Level(3);
		KaiaCostumeSwap.ActiveCostume = "Explorer";
		KaiaCostumeSwap.AddOwnedCostume("Explorer");
		KQSceneManager.LoadScene(3);
		Engine.Run(2f);
		Assert.Equal("Explorer", GameObject.Find("KaiaBody").GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
		Assert.True(AchievementManager.GetAchievement("KQ.Dress_Up"));

		KaiaCostumeSwap.RemoveOwnedCostume("Explorer");
		KQSceneManager.LoadScene(3);
		Engine.Run(2f);
		Assert.Null(GameObject.Find("KaiaBody").GetComponent<SkinnedMeshRenderer>().sharedMesh);
		Assert.Equal("Normal", KaiaCostumeSwap.ActiveCostume);
	}

	[Fact]	// J10
	public void CameraFollowsKaiaAndTheHudButtonFixesItOverTheLevel()
	{
		TestGame.Level(3);
		Transform cam = Camera.main.transform;
		GameHost.Do("drag 0,0 1,0 2,0");
		Engine.Run(3f);
		Near(new Vector3(3f, 8.28f, -3f), cam.position);	// a tile right of Kaia and three back

		GameHost.Click("Camera Button");
		Engine.Run(4f);
		Assert.Equal(80f, Camera.main.fov);
		Near(new Vector3(2f, 8.28f, 1.5f), cam.position);	// over CamTarget
		Assert.NotNull(GameHost.Visible("LockIcon"));
		GameHost.Click("Camera Button");
		Engine.Run(4f);
		Assert.Equal(70f, Camera.main.fov);
		Near(new Vector3(3f, 8.28f, -3f), cam.position);
		Assert.Null(GameHost.Visible("LockIcon"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J10: a drag away from Kaia pans the camera, as far as the extents
	public void DragAwayFromKaiaPansTheCameraWithinTheExtents()
	{
		TestGame.Level(3);
		Transform cam = Camera.main.transform;
		GameHost.Do("drag 3,2 0,2");
		GameHost.Do("drag 3,2 0,2");
		GameHost.Do("drag 3,2 0,2");
		Assert.Equal(6f, cam.position.x);
		GameHost.Do("drag 0,2 3,2");
		Assert.True(cam.position.x < 6f, "x " + cam.position.x);
	}

	[Fact]	// J10: an object switched on by the plate holds Kaia's moves while the camera shows it
	public void SwitchedObjectHoldsKaiasMovesForAMoment()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 1,0 2,0 3,0 3,1 3,2");
		float held = 0f;
		for (int i = 0; i < 300 && held == 0f; i++) { Engine.Step(); if (!Walker.allowMove) held = Time.time; }
		for (int i = 0; i < 300 && !Walker.allowMove; i++) Engine.Step();
		Assert.InRange(Time.time - held, 1.2f, 1.3f);
	}

	/// <summary>Presses at the first point and moves over the others, holding the button.</summary>
	static void Press(params Vector3[] tiles)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(tiles[0]);
		Input.SetMouseButton(0, true);
		foreach (Vector3 p in tiles)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(p);
			Engine.Step();
		}
	}

	[Fact]	// J11
	public void PathPressedNextToKaiaIsWalkedAndTheBubbleCountsTheTilesLeft()
	{
		TestGame.Level(3);
		KaiaDrawPathInput draw = Kaia.GetComponent<KaiaDrawPathInput>();
		MoveTracker bubble = Object.FindObjectOfType<MoveTracker>();
		Press(new Vector3(1.4f, 0f, 0.2f), Tile(2, 0), Tile(2, 1));
		Assert.Equal(new[] { Tile(0, 0), Tile(1, 0), Tile(2, 0), Tile(2, 1) }, draw.activeVectorPath);
		Assert.True(bubble.track);
		Assert.Contains("7", GUI.LastFrameTexts);
		// the path recorder hears each step drawn (DrawEventHandler)
		Assert.DoesNotContain(Log(() => { Input.SetMouseButton(0, false); Engine.Run(3f); }), l => l.Contains("DrawEventHandler"));
		Assert.False(bubble.track);
		Near(Tile(2, 1), Kaia.transform.position);
		Assert.Equal(1, GameManager.Instance.playerPaths);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J11: the right button drops the path being drawn; a path takes ten tiles at most
	public void RightButtonDropsThePathAndPathsStopAtTenTiles()
	{
		TestGame.Level(3);
		Press(Tile(0, 0), Tile(1, 0), Tile(2, 0));
		Input.SetMouseButton(1, true);
		Engine.Step();
		Input.SetMouseButton(1, false);
		Input.SetMouseButton(0, false);
		Engine.Run(2f);
		Assert.Empty(Kaia.GetComponent<KaiaDrawPathInput>().activeVectorPath);
		Near(Tile(0, 0), Kaia.transform.position);
		Assert.Equal(0, GameManager.Instance.playerPaths);

		GameHost.Do("drag 0,0 1,0 2,0 3,0 3,1 2,1 1,1 0,1 0,2 1,2 2,2 2,3");
		Engine.Run(8f);
		Near(Tile(2, 2), Kaia.transform.position);
	}

	[Fact]	// J12 (issue 4): a move request on a Kaia set up as a level scene
	public void MoveRequestMovesKaiaOneTileWhenItsClipHasPlayed()
	{
		TestGame.Level(3);
		Walker.PushMove(new KaiaSimpleMoveRequest(Vector3.right));
		for (int i = 0; i < 60 && Kaia.transform.position == Vector3.zero; i++) Engine.Step();
		AnimationState walk = Kaia.GetComponentInChildren<Animation>()["Walk"];
		Near(Tile(1, 0), Kaia.transform.position);
		Assert.True(walk.time >= walk.length);
		Engine.Run(0.5f);
		Assert.False(Walker.isMoving);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J12: arrow keys move Kaia, who turns to her move; her face blinks
	public void ArrowKeysWalkKaiaAndSheBlinks()
	{
		TestGame.Level(3);
		GameHost.Do("key UpArrow");
		Engine.Run(1f);
		GameHost.Do("key RightArrow");
		Engine.Run(1f);
		Near(Tile(1, 1), Kaia.transform.position);
		Near(Vector3.right, Kaia.transform.forward);
		Material face = GameObject.Find("KaiaFace").GetComponent<SkinnedMeshRenderer>().material;
		bool blinked = false;
		for (int i = 0; i < 150; i++) { Engine.Step(); blinked |= face.mainTextureOffset.x == 0.25f; }
		Assert.True(blinked);
	}

	[Fact]	// J12: a character controller mover, as a tutorial's ghost holds it
	public void CharacterMoverWalksItsObjectOneTile()
	{
		TestGame.Level(3);
		GameObject ghost = new GameObject("Ghost");
		ghost.transform.position = Tile(0, 2);
		ghost.AddComponent<CharacterController>();
		KaiaSimpleMoveController walk = ghost.AddComponent<KaiaSimpleMoveController>();
		walk.SimpleMover = ghost.AddComponent<KaiaSimpleMoveCharacter>();
		walk.PushMove(new KaiaSimpleMoveRequest(Vector3.right));
		Engine.Run(1f);
		Near(Tile(1, 2), ghost.transform.position);
		Assert.False(walk.isMoving);
	}

	[Fact]	// J13: a run off the grid at its first step takes the path back and warns; a walk skips the step
	public void RunOffTheGridIsRejectedAndAWalkSkipsTheStep()
	{
		TestGame.Level(3);
		Assert.Equal(2, IOSDocumentPrefs.GetInt("InputError", 0));	// the hint, on each HUDLoaded (InGameHUD's Awake and OnLevelWasLoaded)
		GameHost.Do("drag 0,0 -1,0 -2,0 -3,0 -4,0 -5,0");
		Assert.NotNull(GameObject.Find("cantMove(Clone)"));
		Engine.Run(1f);
		Near(Tile(0, 0), Kaia.transform.position);
		Assert.Equal(0, GameManager.Instance.playerPaths);
		Assert.False(UndoManager.CanUndo());
		Assert.Equal(3, IOSDocumentPrefs.GetInt("InputError", 0));

		GameHost.Do("drag 0,0 0,-1 1,-1");
		Engine.Run(2f);
		Near(Tile(1, 0), Kaia.transform.position);
		Assert.Equal(1, GameManager.Instance.playerPaths);
		Assert.Equal(3, IOSDocumentPrefs.GetInt("InputError", 0));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J13: the closed door stops a run before it; the warning shows for the first three mistakes only
	public void ClosedDoorStopsARunAndWarningsStopAtThree()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 0,1 1,1 2,1 3,1 4,1 4,2");
		Engine.Run(8f);
		Near(Tile(4, 1), Kaia.transform.position);
		Assert.Equal(1, GameManager.Instance.playerPaths);
		Assert.Equal(3, IOSDocumentPrefs.GetInt("InputError", 0));
		for (int i = 0; i < 2; i++)
		{
			GameHost.Do("drag 4,1 5,1 6,1 7,1 8,1 9,1");
			Engine.Run(1f);
		}
		Assert.Equal(3, IOSDocumentPrefs.GetInt("InputError", 0));
		Near(Tile(4, 1), Kaia.transform.position);
	}

	[Fact]	// J14
	public void BoxPushedOntoThePlateOpensTheDoor()
	{
		TestGame.Level(3);
		GameObject box = GameObject.Find("Pushable Box");
		GameHost.Do("drag 0,0 1,0 2,0 3,0 3,1 3,2");
		Engine.Run(6f);
		Near(Tile(3, 3), box.transform.position);
		Assert.NotNull(GameHost.Visible("Plate Down"));
		Assert.Null(GameHost.Visible("Door Closed"));
		GameHost.Do("drag 3,2 4,2 4,1 4,0");
		Engine.Run(4f);
		Assert.True(GameManager.Instance.playerCompletedLevel);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J14: a box won't go into the closed door or off the grid; off the plate the door closes again
	public void BoxStopsAtTheDoorAndTheEdgeAndThePlateLetsGo()
	{
		TestGame.Level(3);
		GameObject box = GameObject.Find("Pushable Box");
		GameHost.Do("drag 0,0 1,0 1,1 1,2 2,2 3,2");
		Engine.Run(6f);
		Near(Tile(3, 2), box.transform.position);
		Near(Tile(2, 2), Kaia.transform.position);
		GameHost.Do("drag 2,2 2,1 3,1 3,2 3,3");
		Engine.Run(8f);
		Near(Tile(3, 3), box.transform.position);
		Near(Tile(3, 2), Kaia.transform.position);
		Assert.Null(GameHost.Visible("Door Closed"));
		GameHost.Do("drag 3,2 4,2 4,3 3,3 2,3");
		Engine.Run(8f);
		Near(Tile(1, 3), box.transform.position);
		Near(Tile(2, 3), Kaia.transform.position);
		Assert.NotNull(GameHost.Visible("Plate Up"));
		Assert.NotNull(GameHost.Visible("Door Closed"));
	}

	[Fact]	// J15
	public void KaiaSlidesOverTheIceAndStopsBeforeTheBoulder()
	{
		TestGame.Level(35, paid: true);
		GameHost.Do("drag 0,0 1,0 2,0 3,0 3,1");
		Engine.Run(6f);
		Near(Tile(3, 2), Kaia.transform.position);
		Assert.True(Kaia.GetComponentInChildren<Animation>()["Slide2Stop"].time > 0f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J13/J15: sliding east, Kaia falls into the gap and her path is undone; a box slides too
	public void SlideIntoTheGapFallsAndUndoesThePathAndBoxesSlide()
	{
		TestGame.Level(35, paid: true);
		GameHost.Do("drag 0,0 0,1 0,2 1,2");
		Engine.Run(8f);
		Assert.True(Kaia.GetComponentInChildren<Animation>()["FallIce"].time > 0f);
		Near(Tile(0, 0), Kaia.transform.position);
		Assert.Equal(0, GameManager.Instance.playerPaths);
		Assert.Equal(1, IOSDocumentPrefs.GetInt("KQ.Pitfall_Champ", 0));
		GameHost.Do("drag 0,0 1,0 1,1");	// a box pushed onto the ice slides on
		Engine.Run(4f);
		Near(Tile(1, 3), GameObject.Find("Pushable Box").transform.position);
	}

	[Fact]	// J16
	public void WindBlowsKaiaUpTheColumn()
	{
		TestGame.Level(51, paid: true);
		bool gust = false;
		GameHost.Do("drag 0,0 0,1 1,1 2,1 3,1 4,1");
		for (int i = 0; i < 150; i++) { Engine.Step(); gust |= GameObject.Find("Wind Gust(Clone)") != null; }
		Near(Tile(4, 2), Kaia.transform.position);
		Assert.True(Kaia.GetComponentInChildren<Animation>()["WindIdleArray1"].enabled);	// her back to the wind
		Assert.True(gust);
		GameHost.Do("drag 4,2 4,3");	// blown on, until the rock stops her
		Engine.Run(4f);
		Near(Tile(4, 3), Kaia.transform.position);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J16: the wind takes a box pushed into it up the column, its model following
	public void WindBlowsAPushedBoxUpTheColumn()
	{
		TestGame.Level(51, paid: true);
		GameObject box = GameObject.Find("Pushable Box");
		GameHost.Do("drag 0,0 0,1 1,1 1,2 2,2 3,2");
		Engine.Run(6f);
		Near(Tile(3, 2), Kaia.transform.position);
		Near(Tile(4, 3), box.transform.position);
		Near(Tile(4, 3), box.transform.Find("Box Model").position);

		Transform wind = GameObject.Find("Wind Volume").transform;
		wind.rotation = Quaternion.Euler(0f, 90f, 0f);	// blowing +x, the point a tile ahead is in the wind
		Assert.True(wind.GetComponent<WindVolume>().PointInWind(wind.position + Vector3.right));
	}

	[Fact]	// J26
	public void UndoButtonPutsBackKaiaTheBoxThePlateAndTheDog()
	{
		TestGame.Level(3);
		Assert.Null(GameHost.Visible("Undo Button"));
		GameHost.Do("drag 0,0 1,0 1,1 2,1 3,1 3,2");
		Engine.Run(6f);
		Assert.True(GameManager.Instance.gotAnimal);
		Assert.Null(GameHost.Visible("Door Closed"));
		GameHost.Click("Undo Button");
		Engine.Run(1f);
		Near(Tile(0, 0), Kaia.transform.position);
		Near(Tile(3, 2), GameObject.Find("Pushable Box").transform.position);
		Assert.NotNull(GameHost.Visible("Door Closed"));
		Assert.NotNull(GameHost.Visible("Plate Up"));
		Assert.NotNull(GameHost.Visible("Dog Caged"));
		Assert.False(GameManager.Instance.gotAnimal);
		Assert.Equal("0", GameObject.Find("Paths Label").GetComponent<UILabel>().text);
		Assert.False(UndoManager.CanUndo());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J26: each undo takes back one path
	public void EachUndoTakesBackOnePath()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 1,0");
		Engine.Run(2f);
		GameHost.Do("drag 1,0 1,1 2,1");
		Engine.Run(3f);
		GameHost.Click("Undo Button");
		Engine.Run(1f);
		Near(Tile(1, 0), Kaia.transform.position);
		Assert.Equal(1, GameManager.Instance.playerPaths);
		GameHost.Click("Undo Button");
		Engine.Run(1f);
		Near(Tile(0, 0), Kaia.transform.position);
		Assert.Equal(0, GameManager.Instance.playerPaths);
	}

	[Fact]	// J27
	public void PauseMenuStopsDrawingAndTheClockUntilResumed()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 1,0");
		Engine.Run(2f);
		UILabel clock = GameObject.Find("Time Label").GetComponent<UILabel>();
		GameHost.Click("Pause Button");
		Assert.NotNull(GameHost.Visible("Pause Menu"));
		string shown = clock.text;
		GameHost.Do("drag 1,0 2,0");
		Engine.Run(3f);
		Near(Tile(1, 0), Kaia.transform.position);
		Assert.Equal(shown, clock.text);
		GameHost.Click("Resume Button");
		Assert.Null(GameHost.Visible("Pause Menu"));
		GameHost.Do("drag 1,0 2,0");
		Engine.Run(2f);
		Near(Tile(2, 0), Kaia.transform.position);
		Assert.NotEqual(shown, clock.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J27: in a bonus level the pause button hides its tutorial until resumed
	public void PauseHidesTheBonusLevelTutorial()
	{
		TestGame.Level(83);
		GameObject tutorial = GameObject.Find("TutorialBonus");
		UIPanel panel = tutorial.GetComponent<UIPanel>();
		UILabel text = tutorial.transform.Find("Label").GetComponent<UILabel>();
		for (int i = 0; i < 300 && !panel.enabled; i++) Engine.Step();
		GameHost.Click("Pause Button");
		Assert.False(panel.enabled || text.enabled);
		GameHost.Click("Resume Button");
		Assert.True(panel.enabled && text.enabled);
	}
}
