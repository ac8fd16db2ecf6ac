// J9/J11/J12/J23/J24/J25 through the host's own scenes: level 1 loaded as the menu would, a drawn path,
// Kaia walking it to the exit, the stars, unlock and best time saved, the level-end screen.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelOnePlaysFromADrawnPathToTheLevelEndScreen()
	{
		TestGame.Level(3);
		Assert.Equal("Box_Level01_03", KQSceneManager.LoadedLevelName);
		Assert.Equal("3", GameObject.Find("Par Paths Label").GetComponent<UILabel>().text);
		GameObject kaia = GameObject.Find("Kaia Player");

		GameHost.Do("drag 2,2 3,2");
		Assert.Equal(0, GameManager.Instance.playerPaths);

		GameHost.Do("drag 0,0 1,0 1,1 2,1 3,1 4,1 4,0");
		Assert.Equal(1, GameManager.Instance.playerPaths);
		Assert.True(kaia.GetComponent<KaiaSimpleMoveController>().isMoving);
		// she walks it tile by tile, each step when its move clip has played
		List<Vector3> steps = new List<Vector3> { kaia.transform.position };
		for (int frame = 0; frame < 120; frame++)
		{
			Engine.Step();
			if (kaia.transform.position != steps[steps.Count - 1]) steps.Add(kaia.transform.position);
		}
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 0, 1), new Vector3(2, 0, 1), new Vector3(3, 0, 1), new Vector3(4, 0, 1), new Vector3(4, 0, 0) }, steps);
		Assert.True(GameManager.Instance.gotAnimal);

		GameHost.Do("wait 6");
		for (int star = 0; star < 3; star++)
		{
			Assert.Equal("true", IOSDocumentPrefs.GetString("3_" + star, string.Empty));
			Assert.NotNull(GameHost.Visible("New Star " + star));
		}
		Assert.Equal(1, IOSDocumentPrefs.GetInt("Level_4_unlocked", 0));
		Assert.Equal(3, IOSDocumentPrefs.GetInt("World1Stars", 0));
		Assert.InRange(IOSDocumentPrefs.GetFloat("Box_Level01_03_bestTime", -1f), 1f, 4f);
		Assert.Equal("17800", GameObject.Find("Score Counter").GetComponent<UILabel>().text);	// 118 s under par, 2 paths, the dog
		Assert.NotNull(GameHost.Visible("Main Menu Button"));
		Assert.Null(GameHost.Visible("Undo Button"));
		Assert.Empty(Engine.Exceptions);
	}
}
