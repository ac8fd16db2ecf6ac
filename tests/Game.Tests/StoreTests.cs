// J30 gem and star counters; J31 gem store and costumes; J32 real-money gems against the billing stand-in;
// J33 the store from a level and back; J34 wishing well; J35 prize wheel.
using System;
using UnityEngine;
using Xunit;

public class StoreTests : IDisposable
{
	/// <summary>
	/// Position the "Bought Item!" dialog is expected to return to once it is closed.
	/// </summary>
	static readonly Vector3 OffScreen = new Vector3(1177.889f, 0f, -100f);

	/// <summary>
	/// Clears the scripted Java answers so a network reply set in one test does not carry into the
	/// next test.
	/// </summary>
	public void Dispose() { AndroidJavaObject.Answers.Clear(); }

	/// <summary>
	/// No null check: if the object is not visible, GetComponent is called on null and the test
	/// fails with an exception.
	/// </summary>
	static string Text(string name) { return GameHost.Visible(name).GetComponent<UILabel>().text; }

	/// <summary>The main menu of the paid version (only tests turn the game paid).</summary>
	static void PaidMenu()
	{
		// Start reaches the free menu first, so scene 0 is loaded again after Paid to get a menu
		// built while unlocked, and one second lets it show.
		TestGame.Start();
		TestGame.Paid();
		KQSceneManager.LoadScene(0);
		Engine.Run(1f);
	}

	/// <summary>Plays on until the object shows, at most the given seconds.</summary>
	static GameObject RunUntil(string name, float seconds)
	{
		// Counts 30 steps per second, so 40 seconds allows up to 1200 steps; it returns null if
		// the object never shows.
		for (int i = 0; i < seconds * 30 && GameHost.Visible(name) == null; i++) Engine.Step();
		return GameHost.Visible(name);
	}

	[Fact]	// J30: the gem counter counts to each new total; the star counters show the saved stars
	public void CountersFollowGemsAndStars()
	{
		TestGame.Start();
		DR.PlayerCoins = 300;
		// After two steps the counter must be part way through counting, strictly between 1 and
		// 299, rather than jumping to 300.
		Engine.Step();
		Engine.Step();
		Assert.InRange(int.Parse(Text("Gem Counter")), 1, 299);
		Engine.Run(2f);
		Assert.Equal("300", Text("Gem Counter"));
		// Counting works downwards too: 2 seconds take the label from 300 to 100.
		DR.PlayerCoins = 100;
		Engine.Run(2f);
		Assert.Equal("100", Text("Gem Counter"));

		// The saved world stars are set before Play opens the world menu, so the Grasslands
		// counter reads 5.
		IOSDocumentPrefs.SetInt("World1Stars", 5);
		GameHost.Click("Play Button");
		// No step runs between setting the total and reading the label.
		DR.TotalCollectedStars = 12;
		Assert.Equal("12", Text("Total Stars"));
		Assert.Equal("5", Text("1. Grasslands Button/Star Counter"));
		// Any exception logged during play fails the test.
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J31
	public void StoreSellsItemsAndCostumesForGems()
	{
		TestGame.Start();
		GameHost.Click("Store Button");
		GameHost.Click("Costumes Tab");
		// In the free version the Costumes tab shows the unlock message and lists no costume.
		Assert.Equal("MainMenu_UnlockGame", Text("Message Label"));
		Assert.Null(GameHost.Visible("Explorer Costume"));

		// PaidMenu restarts from a fresh data folder, so the free run above leaves nothing behind.
		PaidMenu();
		DR.PlayerCoins = 1100;
		GameHost.Click("Store Button");
		// The Info button toggles: the first click shows the info text in place of the items, and
		// the second brings the items back.
		GameHost.Click("Info Button");
		Assert.NotNull(GameHost.Visible("Info Text"));
		Assert.Null(GameHost.Visible("Shovel Item"));
		GameHost.Click("Info Button");
		GameHost.Click("Shovel Item");
		GameHost.Click("Buy Button(Clone)");
		// The shovel costs 50 gems: 1100 becomes 1050. Inventory is indexed by the ItemType value
		// minus one.
		Assert.Equal(1050, DR.PlayerCoins);
		Assert.Equal(1, DR.Inventory[(int)ItemType.Shovel - 1]);
		GameObject bought = GameObject.Find("Bought Item!");
		Assert.Equal(new Vector3(0f, 0f, -100f), bought.transform.position);
		Assert.NotNull(bought.transform.Find("Sprite Placeholder/Shovel Item Icon(Clone)"));
		// While the bought dialog sits at (0,0,-100), further purchases are blocked; closing it
		// moves it off and allows them again.
		Assert.False(StoreItemButton.AllowPurchase);
		GameHost.Click("Bought Item!/Button");
		Assert.Equal(OffScreen, bought.transform.position);
		Assert.True(StoreItemButton.AllowPurchase);

		GameHost.Click("Costumes Tab");
		GameHost.Click("Explorer Costume");
		GameHost.Click("Buy Button(Clone)");
		// The Explorer costume costs 500 gems (1050 becomes 550) and is worn as soon as it is
		// bought.
		Assert.Equal(550, DR.PlayerCoins);
		Assert.Equal("Store_Wearing", Text("Explorer Costume/Label"));
		GameHost.Click("Costume Change/Button");
		GameHost.Click("Normal Costume");	// owned: worn at once, free
		GameHost.Click("Costume Change/Button");
		Assert.Equal("Normal", KaiaCostumeSwap.ActiveCostume);
		GameHost.Click("Explorer Costume");
		GameHost.Click("Costume Change/Button");
		Assert.Equal("Explorer", KaiaCostumeSwap.ActiveCostume);
		// Switching between owned costumes leaves the balance at 550.
		Assert.Equal(550, DR.PlayerCoins);

		DR.PlayerCoins = 50;
		GameHost.Click("Items Tab");
		GameHost.Click("Bomb Item");
		GameHost.Click("Buy Button(Clone)");
		// With 50 gems the bomb is unaffordable: the warning dialog comes forward and no bomb is
		// added.
		Assert.Equal(new Vector3(0f, 0f, -100f), GameObject.Find("Not enough gems!").transform.position);
		Assert.Equal(0, DR.Inventory[(int)ItemType.Bomb - 1]);
		GameHost.Click("Not enough gems!/Button");

		// the costume is worn in a level
		GameHost.Click("Store Menu - Back Button");
		GameHost.Click("Play Button");
		GameHost.Click("1. Grasslands Button");
		GameHost.Click("Level 1-1");
		Engine.Run(0.5f);
		GameHost.Click("Skip Intro Button");
		Engine.Run(1f);
		// The Explorer choice reaches the level: the player's body mesh is named after the
		// costume.
		Assert.Equal("Explorer", GameObject.Find("Kaia Player").transform.Find("Kaia/Main_Node/Kaia_Geo/KaiaBody").GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J32: no network, then no product list from the billing stand-in; the gem cap
	public void GemPacksAreNotSoldWithoutTheBillingService()
	{
		TestGame.Start();
		AndroidJavaObject.Answers["isNetworkConnected"] = false;
		GameHost.Click("Gem Button");
		GameHost.Click("100 Gems");
		// With the network answer false, the pack is refused before any billing call.
		Assert.Equal("Error_NoWiFi", Text("Message Label"));
		GameHost.Click("Message OK Button");
		AndroidJavaObject.Answers["isNetworkConnected"] = true;
		GameHost.Click("100 Gems");
		// Connected, but with no product list the purchase fails; after 1.2 seconds no gems were
		// added and purchases are allowed again.
		Assert.Equal("Store_PurchaseError", Text("Message Label"));
		Engine.Run(1.2f);
		Assert.Equal(0, DR.PlayerCoins);
		Assert.True(StoreItemButton.AllowPurchase);
		GameHost.Click("Message OK Button");
		// 99950 plus a 100-gem pack is 100050, which the store refuses with the limit message.
		DR.PlayerCoins = 99950;
		GameHost.Click("100 Gems");
		Assert.Equal("Gems_LimitReached", Text("Message Label"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J33
	public void StoreFromALevelReturnsToIt()
	{
		// Level 3 gives world (3 - 3) / 16 + 1 = 1 and offset 2, as the level's own button would
		// set them.
		TestGame.Level(3);
		GameHost.Click("Store Button");
		Engine.Run(1f);
		Assert.Equal("MainMenu_ngui", KQSceneManager.LoadedLevelName);
		Assert.NotNull(GameHost.Visible("Shovel Item"));
		// Opened from a level, the menu goes straight to the store, with no intro and no Play
		// button.
		Assert.Null(GameHost.Visible("Tap To Skip"));
		Assert.Null(GameHost.Visible("Play Button"));
		GameHost.Click("Store Menu - Back Button");
		Engine.Run(1f);
		Assert.Equal("Box_Level01_03", KQSceneManager.LoadedLevelName);
		// Returning clears the flag, so a later store visit from the menu stays in the menu.
		Assert.False(StoreMenuButton.ReturnToLastLevel);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J34: locked when free; paid, the first spin is free and rigged, then skip to the next level
	public void WishingWellFreeSpinThenSkipToTheNextLevel()
	{
		TestGame.Start();
		IOSDocumentPrefs.SetInt("Level_10_unlocked", 1);
		GameHost.Click("Play Button");
		GameHost.Click("1. Grasslands Button");
		GameHost.Click("Wishing Well Button 1");
		Engine.Run(0.5f);
		// Without the paid version the well button does nothing; the menu scene stays loaded.
		Assert.Equal(0, KQSceneManager.LoadedLevelID);

		TestGame.Paid();
		// Backing out and in again rebuilds the world menu after the unlock.
		GameHost.Click("Grass Back Button");
		GameHost.Click("1. Grasslands Button");
		GameHost.Click("Wishing Well Button 1");
		Engine.Run(0.5f);
		Assert.Equal("WishingWell", KQSceneManager.LoadedLevelName);
		Assert.Equal("WishingWell_FirstTime", Text("Well Description"));
		// No Skip button is shown before the first spin.
		Assert.Null(GameHost.Visible("Skip Button"));
		GameHost.Click("Free Spin Button");
		GameHost.Do("drag 2,0 0,0 -2,0");
		// The drag spins the wheel; the prize icon is clicked once it shows, within 40 seconds.
		GameHost.Click(RunUntil("Icon Placeholder", 40f).name);
		Assert.Equal(50, DR.PlayerCoins);

		// After the spin a Skip button is shown; it loads the next level behind a tips screen that
		// Continue dismisses.
		GameHost.Click("Skip Button");
		Assert.NotNull(RunUntil("Continue Button", 2f));
		Assert.NotNull(GameHost.Visible("Tips Label"));
		Assert.Equal("Box_Level09_06", KQSceneManager.LoadedLevelName);
		GameHost.Click("Continue Button");
		Engine.Run(0.5f);
		Assert.Null(GameHost.Visible("Tips Label"));
		Assert.Equal("9", Text("Level Name Label").Split(' ')[2]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]	// J35 (and J34's store tutorial after the free spin): a wheel costs its fee and gives the prize at the slot
	public void PrizeWheelGivesThePrizeAtTheSlot()
	{
		PaidMenu();
		// Marks the free spin as used, so the store tutorial shows in place of the first-time
		// description.
		IOSDocumentPrefs.SetInt("WishingWell_FreeSpin", 1);
		KQSceneManager.LoadScene(2);
		Engine.Run(1f);
		Assert.NotNull(GameHost.Visible("Store Tutorial"));
		Assert.Null(GameHost.Visible("Well Description"));
		GameHost.Click("Low Wheel Button");
		Assert.NotNull(GameHost.Visible("Not Enough Gems"));
		DR.PlayerCoins = 25;
		// With 0 gems the low wheel refuses; with 25 gems it takes the whole 25 as its fee.
		GameHost.Click("Low Wheel Button");
		Assert.Equal(0, DR.PlayerCoins);
		Spinner wheel = GameObject.Find("Low Wheel").GetComponent<Spinner>();
		GameHost.Do("drag 2,0 0,0 -2,0");
		// Waits up to 1200 steps for the wheel to settle on a winner.
		for (int i = 0; i < 1200 && wheel.winningObject == null; i++) Engine.Step();
		GameObject slot = GameObject.Find("Winning Slot"), won = wheel.winningObject;
		// The won prize must be the item nearest the slot; ties are allowed by the <= comparison.
		foreach (GameObject prize in wheel.itemArray)
			Assert.True(Vector3.Distance(slot.transform.position, won.transform.position) <= Vector3.Distance(slot.transform.position, prize.transform.position));
		Engine.Run(2.5f);
		if (won.name == "Lose")
			Assert.NotNull(GameHost.Visible("Lose Screen"));
		else
		{
			GameHost.Click(GameHost.Visible("Icon Placeholder") != null ? "Icon Placeholder" : "Icon Placeholder Desc");
			// The fee left 0 gems, so a gem prize makes the balance equal to the amount won; an
			// item prize is compared with its count in the inventory.
			if (wheel.winningObjectType == ItemType.Gem) Assert.Equal(wheel.winningAmount, DR.PlayerCoins);
			else Assert.Equal(wheel.winningAmount, DR.Inventory[(int)wheel.winningObjectType - 1]);
		}
		Assert.Empty(Engine.Exceptions);
	}
}
