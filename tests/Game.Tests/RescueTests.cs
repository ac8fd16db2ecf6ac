// J21 dog rescue and J22 ghost hints: the follower trails Kaia and undo cages the dog again; the path items
// (given as the store would) send the ghost Kaia along the level's solution (on level 2: level 1's tutorial
// has a ghost Kaia of its own).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RescueTests
{
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	[Fact]	// J21
	public void RescuedDogTrailsKaiaCheersAtTheExitAndUndoCagesItAgain()
	{
		TestGame.Level(3);
		GameHost.Do("drag 0,0 1,0 1,1 2,1");
		GameHost.Do("wait 3");
		Assert.True(GameManager.Instance.gotAnimal);
		Assert.Null(GameObject.Find("Caged Dog"));
		Assert.Equal(new Vector3(1f, 0f, 1f), At("Dog Follower(Clone)"));	// the tile Kaia came from

		GameHost.Click("Undo Button");
		GameHost.Do("wait 1");
		Assert.False(GameManager.Instance.gotAnimal);
		Assert.Null(GameObject.Find("Dog Follower(Clone)"));
		Assert.NotNull(GameObject.Find("Caged Dog"));
		Assert.True(GameObject.Find("Cage Root").collider.enabled);

		GameHost.Do("drag 0,0 1,0 1,1 2,1 3,1 4,1");	// rescued again on the way
		GameHost.Do("wait 4");
		Assert.Equal(new Vector3(3f, 0f, 1f), At("Dog Follower(Clone)"));
		GameHost.Do("drag 4,1 4,0");
		GameHost.Do("wait 2");
		Assert.NotNull(GameObject.Find("Dog Follower(Clone)/Dog Model").animation["Victory"]);	// played
		Assert.Equal("true", IOSDocumentPrefs.GetString("3_2", ""));
		Assert.Empty(Engine.Exceptions);
	}

	static List<Vector3> GhostWalk(int item, float seconds)
	{
		DR.AddToInventory(item, 1);
		GameHost.Click("Item Button");
		List<Vector3> steps = new List<Vector3>();
		for (int frame = 0; frame < seconds * 30; frame++)
		{
			GameObject ghost = GameObject.Find("Ghost Kaia(Clone)");
			if (ghost != null && (steps.Count == 0 || ghost.transform.position != steps[steps.Count - 1])) steps.Add(ghost.transform.position);
			Engine.Step();
		}
		return steps;
	}

	[Fact]	// J22, and issue 4: a QuickPath item on a level with a solution file makes the ghost walk it and stop
	public void QuickPathGhostWalksTheSolutionToTheExitAndGoesWhenKaiaGetsThere()
	{
		TestGame.Level(4);
		List<Vector3> steps = GhostWalk(6, 5f);
		Assert.Equal(new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0), new Vector3(4, 0, 0) }, steps);
		Assert.Equal(0, DR.Inventory[6]);
		Assert.True(AchievementManager.GetAchievement("KQ.Use_an_Item"));

		GameHost.Do("drag 0,0 1,0 2,0 3,0 4,0");
		GameHost.Do("wait 3");
		Assert.Null(GameObject.Find("Ghost Kaia(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J22: the ghost waits when more than three tiles ahead of Kaia; the animal path's ghost goes with the dog
	public void AnimalPathGhostWaitsForKaiaAndGoesWhenTheDogIsRescued()
	{
		TestGame.Level(4);
		List<Vector3> steps = GhostWalk(7, 5f);
		Assert.Equal(new Vector3(3, 0, 1), steps[steps.Count - 1]);	// (4,1) would be past three tiles
		Assert.False(GameObject.Find("Animal Path").GetComponent<OptimumPath>().isMoving);

		GameHost.Do("drag 0,0 1,0 1,1 2,1");
		GameHost.Do("wait 3");
		Assert.Null(GameObject.Find("Ghost Kaia(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J22: the exit deletes a ghost still waiting on the way
	public void WaitingGhostGoesWhenKaiaReachesTheExit()
	{
		TestGame.Level(4);
		List<Vector3> steps = GhostWalk(8, 5f);
		Assert.Equal(new Vector3(3, 0, 1), steps[steps.Count - 1]);
		GameHost.Do("drag 0,0 1,0 2,0 3,0 4,0");
		GameHost.Do("wait 3");
		Assert.Null(GameObject.Find("Ghost Kaia(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J22: no solution file for the level: no ghost
	public void PathItemWithoutASolutionFileSendsNoGhost()
	{
		TestGame.Level(5);
		Assert.Empty(GhostWalk(8, 1f));
		Assert.Empty(Engine.Exceptions);
	}
}
