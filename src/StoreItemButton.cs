/*
 * Runs one store item. Buy charges cost from DR.PlayerCoins and adds the item, or shows a fail
 * screen when coins are short; costumes are equipped rather than stacked. The result screens are
 * shared scene objects found by name in Start. Each is moved onto a placeholder when shown,
 * pointed back at this button, and moved to the saved position again by Deactivate. The static
 * AllowPurchase is cleared whenever a result screen opens and set again only in Deactivate, which
 * blocks every store button, GemButton and InfoButton in the meantime. CostumeCheck keeps the
 * label, cost and star in step with owned and worn costumes.
 */
using UnityEngine;

public class StoreItemButton : MonoBehaviour
{
	/// <summary>
	/// When set, Buy goes ahead even if coins are short, and the cost is still subtracted.
	/// </summary>
	public static bool debug;
    public ItemType item;
    public int quantity = 1;
	public GameObject spriteObject;
	private GameObject spritePlaceHolderLocation;
    private GameObject boughtScreen;
    private GameObject failScreen;
	private GameObject IAPMessage;
    private GameObject boughtScreenPlaceHolderLocation;
	private GameObject spriteObjectInstance;
	public int cost = 100;
    public static bool AllowPurchase = true;
	
	private GameObject confirmScreen;
	private Vector3 confirmPosition;
	private GameObject confirmPlaceHolderLocation;
		
	public ItemType[] itemTypeArray;
	public int[] quantityArray;
	
	// for costumes screens
	public string costumeName;
	public GameObject costumeStar;
	public GameObject[] otherCostumeStars;		// For turning off the other star sprites.
	
	// for button darkening
	private UIImageButton imageButton;
	
	// for localization
	public UILabel costLabel;

	/// <summary>
	/// Starting value, used only if Deactivate runs before a result screen has recorded its real
	/// position.
	/// </summary>
	private Vector3 boughtScreenPosition = new Vector3(1177.889f, 0, -100);

	private UILocalize localization;

	// Audio To Change
	private UIButtonSound buttonSound;
	public AudioClip confirmSound;
	public AudioClip failSound;

	public MessageCenter Message;
	public GameObject LoadingSpinner;
	
	void Start() 
	{
        // Costume items use the costume-change screen as their bought screen; all other items use
        // the generic one.
        if(!boughtScreen)
            if (item == ItemType.Costume)
            {
                boughtScreen = GameObject.Find("Costume Change");
            }
            else
            {
                boughtScreen = GameObject.Find("Bought Item!");
            }
		
        if (!failScreen)
		{
			failScreen = GameObject.Find("Not enough gems!");
		}
		
        if (!spritePlaceHolderLocation)
        {
			// Looked up under the chosen bought screen, so it must run after the block above.
			spritePlaceHolderLocation = boughtScreen.transform.Find("Sprite Placeholder").gameObject;
        }


        if (!boughtScreenPlaceHolderLocation)
		{
			boughtScreenPlaceHolderLocation = GameObject.Find("Bought Item Place Holder");
		}
	}

	void OnEnable()
	{
		buttonSound = GetComponent<UIButtonSound>();
		CheckAudio();
		
		imageButton = GetComponent<UIImageButton>();
		// Inserting at Length is a plain suffix, so normal sprite "X" gets pressed sprite "XDOWN".
		imageButton.pressedSprite = imageButton.normalSprite.Insert(imageButton.normalSprite.Length, "DOWN");
		
		// localization file
		if (localization == null)
		{
			localization = transform.Find("Label").GetComponent<UILocalize>();	
			
			if (localization == null)
			{
				Debug.LogError("Cant find localization file", gameObject);
			}
		}
		
		CostumeCheck();
	}

	void OnDisable()
	{
	}
	
	private void CheckAudio(GlobalVarType globalVar)
	{
		// Only coin changes can flip between the confirm and fail sounds, so other variable types
		// are ignored.
		if (globalVar == GlobalVarType.PlayerCoins)
		{
			CheckAudio();
		}
	}
	
	private void CheckAudio()
	{
		// The clip follows the coin balance. With a cost of 100, a balance of 100 picks the
		// confirm clip and a balance of 99 picks the fail clip.
		if (DR.PlayerCoins >= cost)
		{
			// confirm sound
			if (confirmSound)
			{
				buttonSound.audioClip = confirmSound;
				
				// This one doesn't seem as loud as the rest. Making it 30% original volume bumps it up while keeping it from clipping
				buttonSound.originalVolume = .3f;
			}
		}

		else
		{
			// fail sound
			if (failSound)
			{
				buttonSound.audioClip = failSound;
				buttonSound.originalVolume = 1.0f;
			}
		}
	}
	
	private void GetScreen()
	{
	}

	void OnDrag()
	{
	}

	void Buy()
    {			
		GetScreen();
		// A zero or negative quantity only logs an error and buys nothing.
		if(quantity < 1)
		{
            Debug.LogError ("Item quantity has negative values!!");
        } else if(AllowPurchase){
            if(DR.PlayerCoins >= cost|| debug){
                NormalPurchase();
            }
            else
            {
                ShowFailScreen();
            }
        }
    }
	
    void NormalPurchase()
    {
        // A costume the player already owns is equipped and shown as bought without charging
        // again.
        if(item == ItemType.Costume && KaiaCostumeSwap.PlayerOwnesCostume(costumeName))
        {
			UpdateInventory();
            ShowBoughtScreen();
            return;
        }


        Debug.LogWarning("Bought " + item + "x " + quantity);
        BFGAnalytics.BoughtItem("Bought " + item + "x " + quantity);

		// For example, 250 coins and a cost of 100 leave 150. The charge comes before the
		// inventory update and the screen.
		DR.PlayerCoins -= cost;
		
		UpdateInventory();
		
        ShowBoughtScreen();
    }
	
	void ShowConfirmScreen()
	{
		CheckAudio();
		AllowPurchase = false;
		confirmScreen.SetActiveRecursively(true);
		confirmPosition = confirmScreen.transform.position;
		confirmScreen.transform.position = confirmPlaceHolderLocation.transform.position;
		
		// The buttons should send a message to this button to activate either NormalPurchase (from confirm menu) or Deactivate (from info menu)
		confirmScreen.transform.Find("Yes").GetComponent<UIButtonMessage>().target = gameObject;
		confirmScreen.transform.Find("No").GetComponent<UIButtonMessage>().target = gameObject;
	}
	
    void ShowBoughtScreen()
    {
        AllowPurchase = false;
        boughtScreen.SetActiveRecursively(true);
        // The position before the move is what Deactivate later restores to both the bought and
        // the fail screen.
        boughtScreenPosition = boughtScreen.transform.position;
        boughtScreen.transform.position = boughtScreenPlaceHolderLocation.transform.position;
		// The screen's button message target is set to this object, so closing the screen reaches
		// the button that opened it.
		boughtScreen.transform.Find("Button").GetComponent<UIButtonMessage>().target = gameObject;
		
		if (item != ItemType.Costume)
		{
	        // The item's sprite prefab is cloned under the placeholder with the prefab's scale;
	        // Deactivate destroys this clone.
	        spriteObjectInstance = NGUITools.AddChild(spritePlaceHolderLocation, spriteObject);
	        spriteObjectInstance.transform.localScale = spriteObject.transform.localScale;
			
	        // A clone without a UISprite on its root gets its own UIPanel with depthPass turned
	        // on.
	        if (spriteObjectInstance.GetComponent<UISprite>() == null)
			{
				UIPanel panel = spriteObjectInstance.AddComponent("UIPanel") as UIPanel;
				panel.depthPass = true;
			}
	        if ((spriteObjectInstance.transform.Find("Counter") != null))
	        {
	            spriteObjectInstance.transform.Find("Counter").Find("Label").localPosition += new Vector3(0,0,-1);
	        }
		}
		
		else
		{
			// update costume buttons
			CostumeCheck();
		}
    }

    void ShowFailScreen()
    {
		CheckAudio();
        AllowPurchase = false;
        failScreen.SetActiveRecursively(true);
        boughtScreenPosition = boughtScreen.transform.position;
        failScreen.transform.position = boughtScreenPlaceHolderLocation.transform.position;
		failScreen.transform.Find("Button").GetComponent<UIButtonMessage>().target = gameObject;
    }
	
	private void ShowIAPMessages()
	{
		CheckAudio();
        AllowPurchase = false;
        failScreen.SetActiveRecursively(true);
        boughtScreenPosition = boughtScreen.transform.position;
        failScreen.transform.position = boughtScreenPlaceHolderLocation.transform.position;
		failScreen.transform.Find("Button").GetComponent<UIButtonMessage>().target = gameObject;
	}
	
	void UpdateInventory()
	{
		if(item == ItemType.Costume)
		{
            // Every costume except "Normal" sets the dress-up achievement.
            if (costumeName != "Normal")
            {
                AchievementManager.SetAchievement("KQ.Dress_Up", 1);
            }
            KaiaCostumeSwap.AddOwnedCostume(costumeName);
			KaiaCostumeSwap.ActiveCostume = costumeName;
		}
		
		else
		{
            // Inventory slots are the enum value minus one, so an item with value 3 goes to slot
            // 2.
            Debug.LogWarning(item.ToString()+ ": Old count"+ DR.Inventory[(int)item-1]);
			DR.AddToInventory((int)item-1, quantity);
            Debug.LogWarning(item.ToString()+ ": New count"+ DR.Inventory[(int)item-1]);
			
			// Extra bundle items are added only when both arrays are non-empty and the same
			// length; each type gets the quantity at the same index.
			if(itemTypeArray.Length > 0 && itemTypeArray.Length == quantityArray.Length)
			{
				for(int i = 0; i < itemTypeArray.Length; i++)
				{
					DR.AddToInventory((int)itemTypeArray[i]-1, quantityArray[i]);
				}
			}
		}
		
	}
	
	void CostumeCheck()
	{
		
		// localization file
		if (localization == null)
		{
			localization = transform.Find("Label").GetComponent<UILocalize>();	
			
			if (localization == null)
			{
				Debug.LogError("Cant find localization file", gameObject);
			}
		}
		
		if(item == ItemType.Costume)
		{
			if(KaiaCostumeSwap.PlayerOwnesCostume(costumeName))
			{
				
				// An owned costume reads Wearing when it is the active one and Wear otherwise,
				// with its cost shown as 0.
				if(costumeName == KaiaCostumeSwap.ActiveCostume)
                {
					localization.key = "Store_Wearing";
				}
				else
                {
					localization.key = "Store_Wear";
				}
				
				// Show that player owns costume
				if(costLabel)
					costLabel.text = "0";

				if (costumeStar && KaiaCostumeSwap.ActiveCostume == costumeName)
				{
					costumeStar.active = true;
					
					// Ensure that only one costume can have the star sprite.
					if (otherCostumeStars.Length > 0)
					{
						// Each other star's parent is asked to re-run CostumeCheck before that
						// star is hidden, so only the worn costume keeps its star.
						foreach (GameObject go in otherCostumeStars)
						{
							go.transform.parent.BroadcastMessage("CostumeCheck", SendMessageOptions.DontRequireReceiver);
							go.active = false;
						}
					}
				}
				
				else if (costumeStar)
				{
					costumeStar.active = false;
				}
			}
			
			else
			{
				// show buy now
				localization.key = "Store_BuyNow";
				
				if (costumeStar)
				{
					costumeStar.active = false;
				}
			}
			
			// The new key is applied right away when a Localization instance exists.
			if (Localization.instance)
				localization.OnLocalize(Localization.instance);

		}

	}
	
	// Moves the UI objects back to their old position
	void Deactivate()
	{
		// Both screens go back to the one saved position, and purchases open again for all store
		// buttons.
		boughtScreen.transform.position = boughtScreenPosition;
		failScreen.transform.position = boughtScreenPosition;
		
		Destroy(spriteObjectInstance);
		AllowPurchase = true;
	}
}
