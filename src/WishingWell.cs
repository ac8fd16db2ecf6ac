/*
 * Drives the wishing well scene. Awake uses saved keys to decide whether the free spin is offered
 * and whether the store tutorial shows, and Start reads coins and sets up the buttons. Each spawn
 * method checks DR.PlayerCoins against its wheel cost, shows that wheel, charges it unless it is
 * the free spin, and calls Activate to swap the menu for the spin view. Skip either loads the next
 * level or, when a world needs more stars, returns to the main menu. Static flags carry spin and
 * store state across scene loads.
 */
using UnityEngine;

public class WishingWell : MonoBehaviour
{
	public int randomChance;
	
	public int currentMenu;
	public int playerCoins;
	public string wonItem;
	
	public GameObject wishingWellMenu;
	public GameObject rainbow;
	
	/// <summary>
	/// Stays true until the WishingWell_FreeSpin key exists; only the medium wheel saves that key.
	/// </summary>
	public static bool freeSpin = false;
	
	public GameObject kaia;
	public GameObject win;
	public GameObject winDesc;
	public GameObject lose;
	public GameObject info;
	public GameObject tutorial;
	
	public GameObject StoreTutorial;
	public GameObject StoreTutotialArrow;
	
	public GameObject panel;
	public GameObject coinCounter;
	public GameObject needMoreStars;
	public GameObject normalButtons;
	public GameObject freeButton;
	public GameObject skipButton;
	public UILocalize descLocalization;
	
	public GameObject[] wheelArray = new GameObject[3];
	/// <summary>
	/// Gem costs for the low, medium and high wheels, indexed like wheelArray and timesSpunWheel.
	/// </summary>
	public int[] wheelCostArray = {25, 50, 100}; 
	public int[] timesSpunWheel = new int[3];
	public static bool playerWon;
	public static bool playerSpun;
	/// <summary>
	/// Set when the store opens from here. Together with playerSpun, it makes Awake show the
	/// post-spin buttons instead of the wheel menu.
	/// </summary>
	public static bool loadingFromStore = false;
	
	public GameObject tempIcon;
	public GameObject  NotEnoughGems;
	
	private void Awake()
	{
		BFGAdController.stop();
		
		LoadingScreen.UnLoad();
		if(!IOSDocumentPrefs.HasKey("WishingWell_FreeSpin"))
		{
			freeSpin = true;
		}
		else
		{
			freeSpin = false;
			freeButton.SetActiveRecursively(false);
			// The store tutorial appears once, on the first visit after the free spin is used, and
			// hides the wheel menu.
			if(!IOSDocumentPrefs.HasKey("WishingWell_StoreTut"))
			{
				Debug.Log ("We need to do the store tutorial.");
				IOSDocumentPrefs.SetInt("WishingWell_StoreTut",1);
				
				wishingWellMenu.SetActiveRecursively(false);
				StoreTutorial.SetActiveRecursively(true);
				StoreTutotialArrow.SetActiveRecursively(true);
			}
		}
		// If we have just finished a wheel - activate the rest of the menu
		if(loadingFromStore && playerSpun)
		{
			wishingWellMenu.SetActiveRecursively(false);
			normalButtons.SetActiveRecursively(true);
			freeButton.SetActiveRecursively(false);
		} 
	}
	
	private void Start()
	{
		playerCoins = IOSDocumentPrefs.GetInt("PlayerCoins", 0);
		
		// Cleared so that ActivateStore, which refuses while a spinner is active, works on entry.
		Spinner.IsActive = false;
		
		if(freeSpin)
		{
			if(freeButton)
			{
				freeButton.SetActiveRecursively(true);
			}
			if(normalButtons)
			{	
				normalButtons.SetActiveRecursively(false);
			}
			if(skipButton)
			{
				skipButton.SetActiveRecursively(false);
			}
			if(descLocalization)
			{
				// On the first visit the description switches to the first-time text and is
				// refreshed at once.
				descLocalization.key = "WishingWell_FirstTime";
				descLocalization.OnLocalize(Localization.instance);
			}
		}
	}
	
	public void Skip()
	{
		BFGAnalytics.UsedWishingWell("Wishing Well, Spun Low wheel: "+timesSpunWheel[0] +", Spun Medium Wheel: "+timesSpunWheel[1] +", Spun High Wheel: "+timesSpunWheel[2] + " With "+playerCoins+" Gems");
		loadingFromStore = false;
		playerSpun = false;
		playerWon = false;
		
		// For example, loadedLevelID 50 with WorldOffset 34 gives 16 % 16 == 0, so the star
		// threshold for the current WorldID decides between the next level and the main menu.
		if ((GameManager.loadedLevelID-WorldButton.WorldOffset)%16==0)
		{
			
			Debug.Log("World id is "+WorldButton.WorldID);
			if(DR.TotalCollectedStars >= DR.WorldUnlockValues[WorldButton.WorldID])
			{
				Debug.LogWarning("Enough stars");
				// With isWishingWell set, GameManager.Start skips InitializeLevel in the loaded
				// level.
				KQSceneManager.isWishingWell = true;
				LoadingScreen.instance.tipsScreen.SetActiveRecursively(true);
				LoadingScreen.instance.tipsScreen.transform.Find("Tips Label").GetComponent<LoadingTips>().DisplayText();
				LoadingScreen.instance.continueButton.SetActiveRecursively(false);
				LoadingScreen.Load (GameManager.loadedLevelID + 1);
			}
			else
			{
				Debug.LogWarning("Not enough stars");
				wishingWellMenu.SetActiveRecursively(false);
				OnEnable_ActivateWorldMenu.ActivateWorldMenu = true;
				OnEnable_ActivateWorldMenu.NeedMoreStars = true;
				MainMenu();
			}
			
		}
		else
		{
			KQSceneManager.isWishingWell = true;
			LoadingScreen.instance.tipsScreen.SetActiveRecursively(true);
			LoadingScreen.instance.tipsScreen.transform.Find("Tips Label").GetComponent<LoadingTips>().DisplayText();
			LoadingScreen.instance.continueButton.SetActiveRecursively(false);
			LoadingScreen.Load (GameManager.loadedLevelID + 1);
		}
	}
	
	public void MainMenu()
	{
		KQSceneManager.isWishingWell = false;
		LoadingScreen.Load ("MainMenu_ngui");
	}

	void ActivateStore()
	{
		// Ignored while a wheel spins. Otherwise it records the level ID, flags the menu to open
		// the store and sets loadingFromStore for the return trip.
		if(!Spinner.IsActive)
		{
			StoreMenuButton.ActivateStore = true;
			StoreMenuButton.LastLevelID = KQSceneManager.LoadedLevelID;
			MainMenuManager.StartState = MenuState.Unmanaged;
			KQSceneManager.LoadScene("MainMenu_ngui");
			loadingFromStore = true;
		}
	}
	
	void SpawnLowWheel()
	{
		// A free low spin still needs enough gems for this wheel, though none are charged; the
		// free spin sets rig to true.
		if(DR.PlayerCoins >= wheelCostArray[0])
		{
			timesSpunWheel[0]++;
			wheelArray[0].SetActiveRecursively(true);
			if(!freeSpin)
			{
				DR.PlayerCoins -= wheelCostArray[0];
				wheelArray[0].GetComponent<Spinner>().rig=false;
			}
			else
			{
				wheelArray[0].GetComponent<Spinner>().rig = true;
				freeSpin = false;
			}
			Activate();
			kaia.animation.Play("WalkUp2Well");
		}
		else
		{
			NotEnoughGems.SetActiveRecursively(true);
		}
	}

    private void SpawnMediumWheel()
    {
		// Unlike the low and high wheels, the free medium spin needs no gems and saves the
		// free-spin key so it is not offered again.
		if(!freeSpin)
		{
	        if (DR.PlayerCoins >= wheelCostArray[1])
	        {
	            kaia.animation.CrossFade("WalkUp2Well");
				
				timesSpunWheel[1]++;
	            wheelArray[1].SetActiveRecursively(true);
				
				DR.PlayerCoins -= wheelCostArray[1];
				wheelArray[1].GetComponent<Spinner>().rig=false;
				
				Activate();
	        }
			else
			{
				NotEnoughGems.SetActiveRecursively(true);
			}
		}
		else
		{
			kaia.animation.CrossFade("WalkUp2Well");
			IOSDocumentPrefs.SetInt("WishingWell_FreeSpin",1);
			
			timesSpunWheel[1]++;
            wheelArray[1].SetActiveRecursively(true);
			
			wheelArray[1].GetComponent<Spinner>().rig=true;
			freeSpin = false;
							
			Activate();
		}
    }
	
	void SpawnHighWheel()
	{
		if(DR.PlayerCoins >= wheelCostArray[2])
		{
			timesSpunWheel[2]++;
			wheelArray[2].SetActiveRecursively(true);
			if(!freeSpin)
			{
				DR.PlayerCoins -= wheelCostArray[2];
				wheelArray[2].GetComponent<Spinner>().rig=false;
			}
			else
			{
				wheelArray[2].GetComponent<Spinner>().rig = true;
				freeSpin = false;
			}
			
			Activate();
			kaia.animation.CrossFade("WalkUp2Well");
		}
		else
		{
			NotEnoughGems.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Hides the menu and result objects and disables the coin counter's collider while the wheel
	/// is shown; the tutorial appears while WishingWellTutorial is unset.
	/// </summary>
	void Activate()
	{
		if(tempIcon)
			Destroy(tempIcon);
		
		rainbow.SetActiveRecursively(true);
		wishingWellMenu.SetActiveRecursively(false);
		kaia.SetActiveRecursively(true);
        win.SetActiveRecursively(false);
        winDesc.SetActiveRecursively(false);
        lose.SetActiveRecursively(false);
        info.SetActiveRecursively(false);
        panel.active = true;
		coinCounter.collider.enabled = false;
		
		if(IOSDocumentPrefs.GetString("WishingWellTutorial",string.Empty) == string.Empty)
			tutorial.SetActiveRecursively(true);
		
		// Awake checks this with loadingFromStore after a return from the store.
		playerSpun = true;
	}
	
    void Update()
    {
    }
	
    void BuyCoins(int coins, float cost)
    {
        playerCoins += coins;
    }
	
    void SaveIOSDocumentPrefs()
    {
		// Adds the local playerCoins to the saved value rather than overwriting it.
		IOSDocumentPrefs.SetInt ("playerCoins", IOSDocumentPrefs.GetInt ("playerCoins", 0) + playerCoins);
    }
}
