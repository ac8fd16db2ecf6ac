// The tutorial objects of world 1 level 1 ("Box_Level01_03"): a two-step Tutorial (draw a path from Kaia,
// then rescue the dog) that the HUD's HUDLoaded starts; its ghost Kaia walks the level's "_Tutorial"
// solution (TutorialPath) laying a trail (KaiaPathSpawner); a hand sweeps from Kaia to the exit; dots on
// the path go when Kaia steps onto it (OnTriggerEnter_DeleteTutorial); the rescued dog ends the tutorial
// (OnEnable_ActivateNextTutorial). The HUD's skip button hides and shows it. Level 8 ("Box_Edges_08") holds
// the shovel tutorial (TutorialItemAsian).
using UnityEngine;
using static Kit;
using static LevelKit;

public static class LevelTutorials
{
	public static void Build(int id)
	{
		if (id == 10)
		{
			// "Box_Edges_08": the shovel tutorial gives a shovel and selects it in the HUD; its first dig finds an item
			TutorialItemAsian shovel = Window<TutorialItemAsian>(EventTriggerType.OnItemUse, "Tutorial_Shovel", "Tutorial_ShovelFind");
			shovel.itemTypeArray = new[] { ItemType.Shovel, ItemType.None };
			shovel.tutorialHandArray = new GameObject[0];
		}
		if (id != 3) return;
		Tutorial tutorial = Window<Tutorial>(EventTriggerType.OnInput, "Tutorial_DrawPath", "Tutorial_RescueDog");

		GameObject hand = Sprite(null, "Tutorial Hand", "KQ_HUD_hand_00").gameObject;
		hand.Add<TutorialHandAnimation>().positionArray = new[] { new Vector3(0f, 0.5f, 0f), new Vector3(4f, 0.5f, 0f) };
		tutorial.tutorialHandArray = new[] { hand.Hidden(), null };

		TutorialPath path = Obj("TutorialPath").Add<TutorialPath>();
		path.enabled = false;
		path.pathType = "_Tutorial";
		path.ghostKaiaPrefab = InGameScene.GhostKaia();
		path.breakPointArray[0] = 4;
		path.startPositionArray = new Vector3[2];
		path.pathSpawner = Obj("Tutorial Trail").Add<KaiaPathSpawner>();
		path.pathSpawner.head = Obj("Trail Head", path.pathSpawner.gameObject);
		KaiaPathTile[] tiles = new KaiaPathTile[5];
		for (int i = 0; i < 5; i++)
		{
			KaiaPathTileType type = (KaiaPathTileType)i;
			tiles[i] = new KaiaPathTile { tileType = type, gObject = Engine.Asset(() => { GameObject t = Obj("Trail " + type); t.Add<MeshRenderer>(); return t; }) };
		}
		Set(path.pathSpawner, "tileTypeArray", tiles);
		tutorial.tutorialPath = path;

		GameObject dots = Obj("dotsparent");
		for (int x = 1; x <= 3; x++) Obj("Dot", Obj("Dot " + x, dots, x)).Add<MeshRenderer>();
		Box(Obj("Tutorial Dots Trigger", null, 1f).OnLayer("Ignore Raycast"), 0.6f, 1f, true).gameObject.Add<OnTriggerEnter_DeleteTutorial>();

		GameObject.Find("Dog").transform.Find("Dog Rescued").gameObject.Add<OnEnable_ActivateNextTutorial>().eventTrigger = EventTriggerType.Delay;
	}

	/// <summary>The tutorial window "Tutorial": two steps, the first waiting for first, the last for a tap.</summary>
	static T Window<T>(EventTriggerType first, params string[] texts) where T : Tutorial
	{
		GameObject go = Obj("Tutorial").Tagged("Tutorial");
		go.Add<UIPanel>().enabled = false;
		T tutorial = go.Add<T>();
		Label(go, "Label", key: "");
		Sprite(go, "Textbox", "KQ_HUD_paleBoxLarge_00");
		tutorial.tutorialTextArray = texts;
		tutorial.tutorialEventTriggerList.Add(first);
		tutorial.tutorialEventTriggerList.Add(EventTriggerType.Delay);
		tutorial.allowPlayerMoveArray = new[] { true, true };
		tutorial.tutorialImageWidgetArray = tutorial.tutorialObjectArray = tutorial.tutorialHighlightArray = new GameObject[0];
		return tutorial;
	}
}
