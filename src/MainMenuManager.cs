/*
 * Drives the main menu scene: Start hooks the back button, starts the reporting library, locks or
 * unlocks the paid store tabs, hides all menu widgets on the first launch, and then calls
 * OnBrandingComplete. OnBrandingComplete either plays the intro animations on the first launch or
 * shows the menu at once through EnableMenu. EnableMenu activates the objects listed for the
 * static StartState and then resets it to Main, so other scenes choose the opening panel by
 * setting StartState before loading this one. The purchase region runs one store transaction at a
 * time by subscribing handlers to billing events. Each handler that ends the flow unsubscribes
 * them, then either unlocks the game and loads the MainMenu_ngui scene or restores the paywall UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuManager : MonoBehaviour {
	
	/// <summary>
	/// Panel to open the next time the menu is enabled. Other scenes set it before loading the menu
	/// (OnStartPlayMovie sets Credits), and EnableMenu resets it to Main after use, so a value
	/// applies to one load only.
	/// </summary>
	public static MenuState StartState = MenuState.Main;
	public GameObject PanelRoot;
	public GameObject Audio;
	
	public GameObject IntroCam;
	public GameObject IntroKaia;
	public GameObject IntroDog;
	public GameObject UnlockNowButton;
	public GameObject[] PaidStoreTabs;
	public GameObject AchievementsButton;
	
	public string GiftAppURL;
	
	public GameObject MainMenuRoot;
	public MessageCenter Message;
	public GameObject LoadingSpinner;
	public GameObject PaywallBackButton;
	public GameObject TapToSkip;
	public GameObject ExitGame;
	
	public string IntroVideoName = "introComic.mp4";
	/// <summary>
	/// BackButtonPressedEvent looks these names up in this order, and the first active one receives
	/// the click, so earlier entries win when several panels are open.
	/// </summary>
	private string[] BackButtons = {"World Select Menu - Back Button",
									"Grass Back Button",
									"Lava Back Button",
									"Wind Back Button",
									"Ice Back Button",
									"Desert Back Button",
									"Options Menu - Back Button",
									"Store Menu - Back Button",
									"Rate Screen - Back Button",
									"Paywall Back Button"};
	
	public MenuStateInfo[] MenuStateArray;
	
	/// <summary>
	/// Stays set while a billing request is pending, so repeated taps on purchase or restore return
	/// early; the failure and cancel handlers clear it.
	/// </summary>
	private bool TransactionInProgress = false;
	
	#region Startup
	/// <summary>
	/// Serializable so the MenuStateArray entries can be edited in the Inspector; each entry pairs
	/// a menu state with the objects EnableMenu activates for it.
	/// </summary>
	[System.Serializable]
	public class MenuStateInfo
	{
		public MenuState State;
		public GameObject[] Objects;
	}
	
	/// <summary>
	/// Static, so once EnableMenu clears it, it stays false for later loads of this scene; only the
	/// first menu shown in a run gets the intro and the widget fade.
	/// </summary>
	private static bool AppStartup = true;
	private void Start()
	{
		Debug.Log ("MainMenu Start");

		BackButtonListener.BackButtonEvent += BackButtonPressedEvent;
		
		// The using block disposes the Java class handle right after the static initialize call.
		using (AndroidJavaClass bfgReporting = new AndroidJavaClass("com.bigfishgames.bfglib.bfgReporting"))
        {
            Debug.Log("Attempting to initialize bfgReporting.");
            bfgReporting.CallStatic("initialize");
        }
		
		// In the free version the paid tabs stay but are flagged Locked. In the full version the
		// unlock button and each tab's PaidLock child are destroyed instead.
		if (GameManager.FreeVersion)
		{
			foreach (GameObject tab in this.PaidStoreTabs)
				tab.GetComponent<StoreTabButton>().Locked = true;
		}
		else
		{
			Destroy (UnlockNowButton);
			
			foreach (GameObject tab in this.PaidStoreTabs)
				Destroy (tab.transform.FindChild("PaidLock").gameObject);
		}
		
		// On the first launch every widget under MainMenuRoot, inactive ones included, is made
		// fully transparent; EnableMenu later enables their TweenColor components so they can fade
		// back in.
		if (AppStartup)
		{
			UIWidget[] widgets = this.MainMenuRoot.GetComponentsInChildren<UIWidget>(true);
			foreach (UIWidget widget in widgets)
				widget.color = Color.clear;
		}
		
		// Called directly here; its removals from the branding and warm-start events have no
		// effect when it isn't subscribed to them.
		OnBrandingComplete();
	}
	
	/// <summary>
	/// The back button event is static and outlives this scene, so without this removal a destroyed
	/// manager would still receive back presses.
	/// </summary>
	private void OnDestroy()
	{
		BackButtonListener.BackButtonEvent -= BackButtonPressedEvent;
	}
	
	private void OnBrandingComplete()
	{
		Debug.Log("OnBrandingComplete!");
		BigFishCallbacks.OnBrandingComplete -= OnBrandingComplete;
		BigFishCallbacks.OnWarmStart -= OnBrandingComplete;
		
		Audio.active = true;
		// First launch: fade in over 2 seconds and play the intro camera and character animations,
		// without calling EnableMenu. Later loads: idle animations, an instant fade, and the menu
		// shown at once.
		if (AppStartup)
		{
			CameraFade.FadeInMain(2.0f, 0.0f);
			IntroCam.animation.Play("introCam");
			this.IntroKaia.animation.Play("Intro");
			this.IntroDog.animation.Play("DogIntro");
		}
		else
		{
			this.IntroKaia.animation.Play("Idle");
			this.IntroDog.animation.Play("idle");
			
			CameraFade.FadeInMain(0.0f, 0.0f);
			EnableMenu();
		}
	}
	
	private void EnableMenu()
	{
		Debug.Log ("EnableMenu!");
		
		AndroidGameReporting.sharedInstance.Call("logMainMenuShown");
		
		// Runs once per app run: enabling the TweenColor components fades in the widgets that
		// Start made clear, and AppStartup is then cleared so later loads skip both steps.
		if (AppStartup)
		{
			TweenColor[] tweens = this.MainMenuRoot.GetComponentsInChildren<TweenColor>(true);
			foreach (TweenColor tween in tweens) tween.enabled = true;
			AppStartup = false;
		}
		
		// Ads start only for the plain main menu; LoadLevel stops them when leaving.
		if (StartState == MenuState.Main)
		{
			Debug.Log("Starting Ads");
			BFGAdController.start();
		}

		// The skip prompt is destroyed when the menu opens straight into the paywall or the
		// credits.
		if (StartState == MenuState.Paywall || StartState == MenuState.Credits)
			Destroy(TapToSkip);
		
		// Every entry whose State matches is activated, so several entries may share a state; a
		// state with no entry activates nothing.
		foreach (MenuStateInfo stateInfo in this.MenuStateArray)
		{
			if (stateInfo.State == StartState)
			{
				foreach (GameObject go in stateInfo.Objects)
				{
					go.SetActiveRecursively(true);
				}
			}
		}
		
		// Reset after use, so the next load of this scene opens on Main unless another scene sets
		// StartState again.
		StartState = MenuState.Main;
	}
	#endregion
	
	#region MainMenu
	/// <summary>
	/// Stops ads and hides the panels before loading. Level 3 maps to the intro scene by name; any
	/// other value is passed to KQSceneManager unchanged.
	/// </summary>
	public void LoadLevel(int level)
	{
		BFGAdController.stop();
		PanelRoot.SetActiveRecursively(false);
		
		if (level == 3)
			KQSceneManager.LoadScene("introScene_3D");
		else
			KQSceneManager.LoadScene(level);
	}
	
	private void BackButtonPressedEvent()
	{
		Debug.Log("MainMenuManager::AndroidEscape");
	
		// GameObject.Find returns only active objects. The first match gets an OnClick message as
		// if it were tapped, and the search stops, so only one panel closes per press.
		foreach (string buttonName in this.BackButtons)
		{
			GameObject button = GameObject.Find(buttonName);
			if (button != null && button.active)
			{
				button.SendMessage("OnClick");
				return;
			}
		}
		
		// When no back button is open, the press toggles the exit prompt on or off.
		ExitGame.SetActiveRecursively(!ExitGame.active);
		return;
	}
	
	/// <summary>
	/// Asks the Java entry class to shut the app down.
	/// </summary>
	private void ExitApp()
	{
		Debug.Log("MainMenuManager::ExitApp");
		
		using (AndroidJavaClass main = new AndroidJavaClass("com.obnozo.kaiasquest.KQEntryPoint"))
			main.CallStatic("Shutdown");
	}
	
	#endregion
	
	#region Android Purchase Logic
	public void PurchaseGame()
	{
		// Returns early in the full version or while a transaction is pending. With no network it
		// shows a message and returns before any UI or listener changes.
		if (!GlobalSettings.FreeVersion || this.TransactionInProgress)
			return;
		
		using (AndroidJavaClass main = new AndroidJavaClass("com.obnozo.kaiasquest.KQEntryPoint"))
		{
			if (!main.CallStatic<bool>("isNetworkConnected"))
			{
				this.Message.DisplayMessage("Error_NoWiFi");
				return;
			}
		}
	
		// The flag, the hidden back button and the spinner stay this way until one of the handlers
		// below ends the flow.
		this.TransactionInProgress = true;
		this.PaywallBackButton.SetActiveRecursively(false);
		this.LoadingSpinner.SetActiveRecursively(true);
		
		// Goog_RemoveIAPlisteners removes these four handlers together with the restore handlers.
		IABAndroidManager.purchaseSucceededEvent += Goog_purchaseSucceededEvent;
		IABAndroidManager.purchaseFailedEvent += Goog_purchaseFailedEvent;
		IABAndroidManager.purchaseCancelledEvent += Goog_purchaseCancelledEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent += Goog_purchaseSignatureVerifiedEvent;
		
		Debug.Log("Requested Purchase: com.bigfishgames.kaiasquestgoogfull.seunlock");
		if ("com.bigfishgames.kaiasquestgoogfull".Contains("obnozo"))
			IABAndroid.purchaseProduct("android.test.purchased");
		else
			IABAndroid.purchaseProduct("com.bigfishgames.kaiasquestgoogfull.seunlock");
	}
	
	/// <summary>
	/// Same guard and UI setup as PurchaseGame, but without the network check, and it listens for
	/// restore results instead of cancellation.
	/// </summary>
	public void RestoreFullVersion()
	{
		if (!GlobalSettings.FreeVersion || this.TransactionInProgress)
			return;
		
		this.TransactionInProgress = true;
		this.PaywallBackButton.SetActiveRecursively(false);
		this.LoadingSpinner.SetActiveRecursively(true);
		
		IABAndroidManager.purchaseSucceededEvent += Goog_purchaseSucceededEvent;
		IABAndroidManager.purchaseFailedEvent += Goog_purchaseFailedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent += Goog_purchaseSignatureVerifiedEvent;
        IABAndroidManager.transactionsRestoredEvent += Goog_transactionsRestored;
        IABAndroidManager.transactionRestoreFailedEvent += Goog_transactionRestoreFailed;
			
		Debug.Log("Attempting to restore transactions...");
		IABAndroid.restoreTransactions();
	}
	
	/// <summary>
	/// Acts only on the unlock ID or the test ID; any other ID is ignored and leaves the listeners,
	/// spinner and flag in place.
	/// </summary>
	void Goog_purchaseSucceededEvent(string itemID, string developerPayload)
	{
		Debug.Log("MainMenuManaher->Goog_purchaseSucceededEvent: " + itemID);
			
		if (itemID == "com.bigfishgames.kaiasquestgoogfull.seunlock" || itemID == "android.test.purchased")
		{
			this.Goog_RemoveIAPlisteners();
			this.LoadingSpinner.SetActiveRecursively(false);
				
			Debug.Log ("Bought: " + itemID);
			AndroidGameReporting.Call("logPurchaseSuccessful", itemID);
			GlobalSettings.SetGameUnlocked();
			
			// The flag and back button are not reset, because the non-additive async load replaces
			// this scene.
			Application.LoadLevelAsync("MainMenu_ngui");
		}
	}
	
	/// <summary>
	/// Ends the flow on failure: listeners removed, spinner hidden, flag cleared and back button
	/// restored, then the error message is shown.
	/// </summary>
	void Goog_purchaseFailedEvent(string itemID, string developerPayload)
	{
		Debug.Log("MainMenuManaher->Goog_purchaseFailedEvent");
			
		this.Goog_RemoveIAPlisteners();
		this.LoadingSpinner.SetActiveRecursively(false);
		this.TransactionInProgress = false;
		this.PaywallBackButton.SetActiveRecursively(true);
		
		Debug.Log ("Google: Purchase failed: " + itemID);
		this.Message.DisplayMessage("Store_PurchaseError");
	}
	
	/// <summary>
	/// Same clean-up as a failure, but no message is shown.
	/// </summary>
	void Goog_purchaseCancelledEvent(string itemID, string developerPayload)
	{
		Debug.Log("MainMenuManaher->Goog_purchaseCancelledEvent");
			
		this.Goog_RemoveIAPlisteners();
		this.LoadingSpinner.SetActiveRecursively(false);
		this.TransactionInProgress = false;
		this.PaywallBackButton.SetActiveRecursively(true);
		
		Debug.Log ("Google: Purchase cancelled: " + itemID);
	}
	
	/// <summary>
	/// Removes itself first, so a second verification event cannot run this check again before the
	/// other listeners are removed.
	/// </summary>
	void Goog_purchaseSignatureVerifiedEvent(Hashtable JSONData)
	{
		Debug.Log("MainMenuManaher->Goog_purchaseSignatureVerifiedEvent");
		IABAndroidManager.purchaseSignatureVerifiedEvent -= Goog_purchaseSignatureVerifiedEvent;
			
		// Plain substring search on the signed JSON text: the product must be the unlock ID or the
		// test ID, written exactly as "productId":"..." with no spaces, or the check fails.
		bool productOK = JSONData["signedData"].ToString().Contains("\"productId\":\"com.bigfishgames.kaiasquestgoogfull.seunlock\"") || JSONData["signedData"].ToString().Contains("\"productId\":\"android.test.purchased\"");
		// purchaseState must appear as exactly 0; any other value, such as 1, takes the error
		// path.
		bool purchaseOK = JSONData["signedData"].ToString().Contains("\"purchaseState\":0");
		
		if (productOK && purchaseOK)
		{
			// Passes the unlock ID whichever of the two IDs matched, so the success handler's ID
			// check always passes.
			this.Goog_purchaseSucceededEvent("com.bigfishgames.kaiasquestgoogfull.seunlock", string.Empty);
		}
		else
		{
			this.Goog_RemoveIAPlisteners();
			this.LoadingSpinner.SetActiveRecursively(false);
			this.TransactionInProgress = false;
			this.PaywallBackButton.SetActiveRecursively(true);
			
			this.Message.DisplayMessage("Store_PurchaseError");
		}
	}
	
	/// <summary>
	/// Removes only its own subscription and logs; the spinner, the flag and the other listeners
	/// remain until another billing event arrives.
	/// </summary>
	void Goog_transactionsRestored()
	{
		Debug.Log("MainMenuManaher->Goog_transactionsRestored");
		IABAndroidManager.transactionsRestoredEvent -= Goog_transactionsRestored;
		Debug.Log("Google: Transactions Restored event.");
	}
	
	/// <summary>
	/// A restore failure gets the same clean-up as a purchase failure, but no on-screen message.
	/// </summary>
	void Goog_transactionRestoreFailed(string error)
	{
		Debug.Log("MainMenuManaher->Goog_transactionRestoreFailed");
			
		this.Goog_RemoveIAPlisteners();
		this.LoadingSpinner.SetActiveRecursively(false);
		this.TransactionInProgress = false;
		this.PaywallBackButton.SetActiveRecursively(true);
		
		Debug.Log ("Google: Transaction Restore Failed event: " + error);
	}
	
	/// <summary>
	/// Removes all six billing handlers. Removing a handler that was never added has no effect, so
	/// both the purchase and restore flows can call this.
	/// </summary>
	void Goog_RemoveIAPlisteners()
	{
		IABAndroidManager.purchaseSucceededEvent -= Goog_purchaseSucceededEvent;
		IABAndroidManager.purchaseFailedEvent -= Goog_purchaseFailedEvent;
		IABAndroidManager.purchaseCancelledEvent -= Goog_purchaseCancelledEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent -= Goog_purchaseSignatureVerifiedEvent;
        IABAndroidManager.transactionsRestoredEvent -= Goog_transactionsRestored;
        IABAndroidManager.transactionRestoreFailedEvent -= Goog_transactionRestoreFailed;
	}
	
	void Amzn_itemDataRequestFinishedEvent(List<string> unavailable, List<AmazonItem> sellable)
	{
		AmazonIAPManager.itemDataRequestFinishedEvent -= Amzn_itemDataRequestFinishedEvent;
		AmazonIAPManager.itemDataRequestFailedEvent -= Amzn_itemDataRequestFailedEvent;
 
		if (sellable.Count > 0)
		{
			AmazonIAPManager.purchaseSuccessfulEvent += Amzn_purchaseSuccessful;
			AmazonIAPManager.purchaseFailedEvent += Amzn_purchaseFailed;
			
			AmazonIAP.initiatePurchaseRequest(sellable[0].sku);
			return;
		}
		
		this.LoadingSpinner.SetActiveRecursively(false);
		this.Message.DisplayMessage("Store_PurchaseError");
		this.TransactionInProgress = false;
		this.PaywallBackButton.SetActiveRecursively(true);
		Debug.LogWarning("Can't make IAP payments. productList count: " + sellable.Count);
	}
	
	void Amzn_itemDataRequestFailedEvent()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent -= Amzn_itemDataRequestFinishedEvent;
		AmazonIAPManager.itemDataRequestFailedEvent -= Amzn_itemDataRequestFailedEvent;
 
		Debug.Log("Product List Request Failed!");
		this.LoadingSpinner.SetActiveRecursively(false);
		this.Message.DisplayMessage("Store_PurchaseError");
		this.TransactionInProgress = false;
		this.PaywallBackButton.SetActiveRecursively(true);
	}
 
 
	// Response from the Amazon API Purchase Method
	void Amzn_purchaseSuccessful(AmazonReceipt ItemReceipt)
	{
		Amzn_RemoveIAPlisteners();
		
		Debug.Log("Bought: " + ItemReceipt.sku);
		AndroidGameReporting.Call("logPurchaseSuccessful", ItemReceipt.sku);
		GlobalSettings.SetGameUnlocked();
		Application.LoadLevelAsync("MainMenu_ngui");
	}
 
	// Failed to complete purchase
	void Amzn_purchaseFailed(string error)
	{
		Amzn_RemoveIAPlisteners();
		this.LoadingSpinner.SetActiveRecursively(false);
		
		if (error == "Already Entitled")
		{
			GlobalSettings.SetGameUnlocked();
			Application.LoadLevelAsync("MainMenu_ngui");
		}
		else
		{
			this.TransactionInProgress = false;
			this.PaywallBackButton.SetActiveRecursively(true);
			this.Message.DisplayMessage("Store_PurchaseError");	
		}
	}
	
	void Amzn_RemoveIAPlisteners()
	{
		AmazonIAPManager.purchaseSuccessfulEvent -= Amzn_purchaseSuccessful;
		AmazonIAPManager.purchaseFailedEvent -= Amzn_purchaseFailed;
	}
	
	void Amzn_purchaseUpdatesRequestSuccessfulEvent(List<string> Revoked, List<AmazonReceipt> Owned)
	{
		Debug.Log("Amzn_purchaseUpdatesRequestSuccessfulEvent");
		
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= Amzn_purchaseUpdatesRequestSuccessfulEvent;
		AmazonReceipt productReceipt = null;
		foreach (AmazonReceipt r in Owned)
		{
			Debug.Log("Testing: " + r.sku);
			if (r.sku == "com.bigfishgames.kaiasquestgoogfull.seunlock")
			{
				Debug.Log("Found existing item: " + r.sku);
				productReceipt = r;
				break;
			}
		}
		
		if (productReceipt != null)
			this.Amzn_purchaseSuccessful(productReceipt);
		else
		{
			this.Amzn_RemoveIAPlisteners();
			this.LoadingSpinner.SetActiveRecursively(false);
			this.TransactionInProgress = false;
			this.PaywallBackButton.SetActiveRecursively(true);
			this.Message.DisplayMessage("Store_PurchaseError");
		}
	}
	#endregion
	
	#region Credits
	/// <summary>
	/// Opens GiftAppURL with the platform's URL handler.
	/// </summary>
	public void GiftThisApp()
	{
		Application.OpenURL(this.GiftAppURL);
	}
	#endregion
}
