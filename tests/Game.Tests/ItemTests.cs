// J28 item HUD and use, J29 dig and blast: items given through DR as the store would, used with the HUD's
// item buttons (the gem finder by the HUD's own O key). Random.seed fixes where the gem finder and shovel land.
using UnityEngine;
using Xunit;

public class ItemTests
{
	static string Shown(string name) { return GameHost.Visible(name).GetComponent<UISprite>().spriteName; }
	static int Items() { int n = 0; foreach (int i in DR.Inventory) n += i; return n; }

	[Fact]	// J28
	public void ItemButtonsPickAndUseTheItemsHeld()
	{
		TestGame.Level(3);
		GameObject controller = GameObject.Find("HUDController");
		controller.active = false;	// hidden and shown again, the HUD still hears the level (its undo button below)
		controller.active = true;
		GameHost.Click("Item Button");	// nothing held: the store message
		Assert.NotNull(GameHost.Visible("Store Message"));

		DR.AddToInventory(0, 1);
		DR.AddToInventory(8, 1);
		Assert.Equal("KQ_HUD_optimumPath_00", Shown("Item Sprite"));
		GameHost.Click("Next Item Button");
		Assert.Equal("KQ_HUD_shovel_00", Shown("Item Sprite"));
		GameHost.Click("Previous Item Button");	// round past the empty slots to the last one
		Assert.Equal("KQ_HUD_optimumPath_00", Shown("Item Sprite"));

		DR.AddToInventory(5, 2);
		Assert.Equal("2", GameHost.Visible("Inventory Label").GetComponent<UILabel>().text);
		Engine.Run(0.1f);	// the tutorial's two windows go first
		Assert.NotNull(GameHost.Visible("Item Description Window(Clone)/Title"));
		GameHost.Click("Item Button");
		Assert.Equal(1, DR.Inventory[5]);
		Assert.Equal(11, KaiaDrawPathInput.MaxPathLength);
		Assert.Equal(1, IOSDocumentPrefs.GetInt("ExtraPath_used", 0));
		GameHost.Do("drag 0,0 1,0 2,0 3,0 3,1 2,1 1,1 0,1 0,2 1,2 2,2 2,3");	// eleven tiles
		GameHost.Do("wait 8");
		Assert.Equal(new Vector3(2f, 0f, 3f), GameObject.Find("Kaia Player").transform.position);
		Assert.Equal(10, KaiaDrawPathInput.MaxPathLength);
		Assert.NotNull(GameHost.Visible("Undo Button"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J28: the torch is for bonus levels: elsewhere its message shows and it is kept; in one it lights tiles
	public void TorchWorksOnlyInBonusLevels()
	{
		TestGame.Level(3);
		IOSDocumentPrefs.SetInt("InputError", 3);	// the drawing hint seen: it no longer holds up the window queue
		KQSceneManager.LoadScene(3);
		Engine.Run(2f);
		DR.AddToInventory(3, 1);
		GameHost.Click("Item Button");
		Assert.Equal(1, DR.Inventory[3]);
		Assert.False(Torch.IsHoldingTorch);
		UIPanel message = GameObject.Find("Tutorial Torch Message").GetComponent<UIPanel>();
		for (int i = 0; i < 300 && !message.enabled; i++) Engine.Step();	// after the torch's description
		Assert.True(message.enabled);

		IOSDocumentPrefs.SetInt("BonusLevel_Bonus01_05_tutorial", 1);
		KQSceneManager.LoadScene(83);
		GameHost.Do("wait 3");
		GameHost.Click("Skip Preview Button");
		GameHost.Click("Item Button");
		Assert.True(Torch.IsHoldingTorch);
		Assert.Equal(0, DR.Inventory[3]);
		GameHost.Do("drag 0,0 0,1");
		GameHost.Do("wait 2");
		Assert.True(GameObject.Find("Floor").transform.GetChild(2).GetComponent<BonusLevelTile>().stayLit);	// (1,1), beside her
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J29: the shovel digs up gems; on the gem finder's tile, an item
	public void ShovelDigsUpGemsAndAnItemWhereTheGemFinderShows()
	{
		TestGame.Level(3);
		DR.AddToInventory(0, 2);
		GameHost.Do("drag 0,0 0,1");
		GameHost.Click("Item Button");	// not while she walks
		Assert.Equal(2, DR.Inventory[0]);
		GameHost.Do("wait 1");
		Random.seed = 5;
		GameHost.Click("Item Button");
		GameHost.Do("wait 3");
		Assert.Equal(25, DR.PlayerCoins);
		Assert.Equal("25", GameHost.Visible("Coin Counter").GetComponent<UILabel>().text);

		Random.seed = 1;
		GameHost.Key("O");	// the HUD's key: a gem finder, used at once
		Assert.Equal(new Vector3(1f, 0f, 0f), GameObject.Find("Gem Finder").transform.position);
		Assert.NotNull(GameObject.Find("Gem Sparkle(Clone)"));
		GameHost.Do("wait 2");
		Assert.NotNull(GameObject.Find("Gem Sparkle(Clone)"));
		GameHost.Do("drag 0,1 0,0 1,0");
		GameHost.Do("wait 1.5");
		GameHost.Click("Previous Item Button");	// back to the shovel
		GameHost.Click("Item Button");
		GameHost.Do("wait 3");
		Assert.Null(GameObject.Find("Gem Sparkle(Clone)"));
		Assert.Equal(1, Items());	// the shovel spent, one item found
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J29: a bomb clears the boulder beside Kaia, which raises the bridge (OnDisable_SetStateActive)
	public void BombClearsTheBoulder()
	{
		TestGame.Level(35, paid: true);
		GameHost.Do("drag 0,0 1,0 2,0 3,0 3,1");	// up the ice to the boulder (3,3)
		GameHost.Do("wait 4");
		DR.AddToInventory(2, 1);
		GameHost.Click("Item Button");
		GameHost.Do("wait 3");
		Assert.Null(GameObject.Find("Boulder"));
		Assert.Equal(1, IOSDocumentPrefs.GetInt("Ice_Level01_03_foundBounsLevel", 0));
		Assert.True(GameObject.Find("Bridge/Bridge Deck").collider.enabled);
		Assert.Equal(0, DR.Inventory[2]);
		Assert.Empty(Engine.Exceptions);
	}
}
