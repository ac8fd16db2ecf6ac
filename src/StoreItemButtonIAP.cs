/*
 * Sells a gem pack through Android in-app billing and drives the store's shared result screens. A
 * click first checks the gem cap. RealPurchase then checks the network and the product list, sets
 * StoreItemButton.AllowPurchase to false so store buttons that read it stop responding, subscribes
 * to the billing manager's static events and starts the purchase. The billing callbacks
 * unsubscribe and lift the block; on success they add quantity to DR.PlayerCoins and show the
 * bought screen, which keeps input blocked until Deactivate moves the screens back. Scene objects
 * are found by name in Start, and costume items keep their label, price and star in step with the
 * worn costume through CostumeCheck.
 */
using System;
using UnityEngine;
using System.Collections;
/// <summary>
/// Sprite button.
/// </summary>

public class StoreItemButtonIAP : MonoBehaviour
{
    public static bool debug = false;
    
    public ItemType item;
    public GameObject spriteObject;

    private GameObject spritePlaceHolderLocation;
    private GameObject boughtScreen;
    private GameObject failScreen;
    private GameObject boughtScreenPlaceHolderLocation;
    private GameObject spriteObjectInstance;
    private GameObject confirmScreen;
    public int quantity = 1;
    public int cost = 100;
    /// <summary>
    /// Where Deactivate moves the bought and fail screens back to. ShowBoughtScreen, ShowFailScreen
    /// and ShowIAPMessages overwrite it with the bought screen's position before moving anything.
    /// </summary>
    private Vector3 boughtScreenPosition = new Vector3(1177.889f, 0, -100);
    private Vector3 confirmPosition;
    private GameObject confirmPlaceHolderLocation;

    /// <summary>
    /// Optional bundle extras granted by UpdateInventory. Entry i of itemTypeArray gets
    /// quantityArray[i] more units, but only when both arrays are non-empty and the same length.
    /// </summary>
    public ItemType[] itemTypeArray;
    public int[] quantityArray;

    public string costumeName;
    public GameObject costumeStar;
    public GameObject[] otherCostumeStars;

    /// <summary>
    /// Suffix appended to the store's product-ID prefix in RealPurchase to name the billing
    /// product.
    /// </summary>
    public string IAPproductID;

    private UIImageButton imageButton;
    public UILabel costLabel;
    private UILocalize localization;
	private UIButtonSound buttonSound;
    public AudioClip confirmSound;
    public AudioClip failSound;

    public MessageCenter Message;

    public GameObject LoadingSpinner;

    private void Start()
    {
        Debug.Log("Start! " + name, gameObject);

        // GameObject.Find returns only active objects with that exact name, so these screens must
        // be active when Start runs or the fields stay null.
        if (!failScreen)
        {
            failScreen = GameObject.Find("Not enough gems!");
        }
        if (!boughtScreen)
        {
            // Costume items report through a different screen than gems and other items.
            if (item == ItemType.Costume)
            {
                boughtScreen = GameObject.Find("Costume Change");
            }
            else
            {
                boughtScreen = GameObject.Find("Bought Item!");
            }
        }
        if (!spritePlaceHolderLocation)
        {
            // This must run after boughtScreen is resolved, because the placeholder is a child of
            // whichever bought screen was chosen.
            spritePlaceHolderLocation = boughtScreen.transform.Find("Sprite Placeholder").gameObject;
        }
        if (!boughtScreenPlaceHolderLocation)
        {
            boughtScreenPlaceHolderLocation = GameObject.Find("Bought Item Place Holder");
        }

        if (!confirmScreen)
        {
            confirmScreen = GameObject.Find("Confirm Purchase");
        }

        // The confirm screen reuses the bought screen's placeholder position.
        confirmPlaceHolderLocation = boughtScreenPlaceHolderLocation;
		
    }
	
	private void OnEnable()
    {
		
		// CheckAudio writes into buttonSound, so the component has to be fetched first.
		buttonSound = GetComponent<UIButtonSound>();
		CheckAudio();

        imageButton = GetComponent<UIImageButton>();
        // Inserting at Length appends, so a normal sprite named BuyGems gives a pressed sprite
        // named BuyGemsDOWN. It is rebuilt from normalSprite on each enable, so the suffix does
        // not pile up.
        imageButton.pressedSprite = imageButton.normalSprite.Insert(imageButton.normalSprite.Length, "DOWN");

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
	
	private void OnDisable()
    {
    }


    void CheckAudio(GlobalVarType globalVar)
    {
		// Only a change of the Gems variable re-picks the sound; any other GlobalVarType is
		// ignored.
		if (globalVar == GlobalVarType.Gems)
        {
            CheckAudio();
        }
    }

    void CheckAudio()
    {	
        // Picks the click sound by affordability. With the default cost of 100, 100 gems selects
        // confirmSound at volume 0.3 and 99 gems selects failSound at full volume. A missing clip
        // leaves the previous clip and volume in place.
        if (DR.PlayerCoins >= cost)
        {
            if (confirmSound)
			{
				buttonSound.audioClip = confirmSound;
				buttonSound.originalVolume = 0.3f;
			}

        }
        else
        {
            if (failSound)
			{
				buttonSound.audioClip = failSound;
				buttonSound.originalVolume = 1;
			}
        }
    }

    void GetScreen()
    {
    }

    void OnDrag()
    {

    }

    void OnClick()
    {
        GetScreen();

        // Zero or negative pack sizes are rejected before any billing starts.
        if (quantity < 1)
        {
            Debug.LogError("Item quantity has negative values!!");
            return;
        }
        // While another purchase or a result screen holds the shared flag false, clicks do
        // nothing.
        if (StoreItemButton.AllowPurchase)
        {
            // The total after purchase must stay strictly below the cap. With 900 gems, a pack of
            // 100 and a cap of 1000, the test 1000 < 1000 fails and the limit message is shown
            // instead.
            if (DR.PlayerCoins + quantity < DR.maxPlayerGems)
            {
                RealPurchase();


            }
            else
            {
                Message.DisplayMessage("Gems_LimitReached");
            }
        }
    }

    void RealPurchase()
    {
        // Connectivity is asked of the Android side first, so an offline click returns without
        // showing the spinner or subscribing to events.
        using (AndroidJavaClass cls = new AndroidJavaClass("com.obnozo.kaiasquest.KQEntryPoint"))
        {
            if (!cls.CallStatic<bool>("isNetworkConnected"))
            {
                Message.DisplayMessage("Error_NoWiFi");
                return;
            }
        }
        // A purchase needs the product list that ProductRequester fetched earlier.
        if (ProductRequester.DidGetProducts)
        {
            LoadingSpinner.SetActiveRecursively(true);
            // Blocks further clicks until one of the billing callbacks resets the flag.
            StoreItemButton.AllowPurchase = false;

            // The manager's events are static and shared by every button, so these handlers stay
            // attached only for this purchase and Goog_RemoveIAPlisteners removes them. A handler
            // left attached would credit this button's quantity again when a later purchase from
            // another button succeeds.
            IABAndroidManager.purchaseSucceededEvent += Goog_purchaseSucceededEvent;
            IABAndroidManager.purchaseFailedEvent += Goog_purchaseFailedEvent;
            IABAndroidManager.purchaseCancelledEvent += Goog_purchaseCancelledEvent;
            IABAndroidManager.purchaseSignatureVerifiedEvent += Goog_purchaseSignatureVerifiedEvent;

            // A constant string check chooses between a fixed test product and the real ID, which
            // is the prefix plus IAPproductID.
            if ("com.dalrivel.kaiasquestgoogfull".Contains("obnozo"))
            {
                IABAndroid.purchaseProduct("android.test.purchased");
            }
            else
            {
                IABAndroid.purchaseProduct("com.dalrivel.kaiasquestgoogfull." + IAPproductID);
            }
        }
        else
        {
            // Without a product list the player gets a generic error, and the flag and listeners
            // are left untouched.
            Message.DisplayMessage("Store_PurchaseError");
            Debug.LogWarning("Can't make IAP payments. Product requester " + ProductRequester.DidGetProducts);
        }
    }

    private void Goog_purchaseSucceededEvent(string itemID, string developerPayload)
    {
		// Unsubscribing first hides the spinner and stops a repeated success callback from adding
		// gems twice.
		Goog_RemoveIAPlisteners();
		StoreItemButton.AllowPurchase = true;
        Debug.Log("Google: Purchase succeeded: " + itemID);
        AndroidGameReporting.Call("logPurchaseSuccessful", itemID);
        // Gems are credited only here, after the billing side reports success.
        DR.PlayerCoins += quantity;
        // ShowBoughtScreen sets AllowPurchase back to false, so input stays blocked until
        // Deactivate.
        ShowBoughtScreen();
    }

    private void Goog_purchaseFailedEvent(string itemID, string developerPayload)
    {
		Goog_RemoveIAPlisteners();
		// A failure lifts the block and shows an error; the gem count does not change.
		StoreItemButton.AllowPurchase = true;
        Debug.Log("Google: Purchase failed: " + itemID);
        Message.DisplayMessage("Store_PurchaseError");
    }

    private void Goog_purchaseCancelledEvent(string itemID, string developerPayload)
    {
		Goog_RemoveIAPlisteners();
		// A cancel lifts the block with no message.
		StoreItemButton.AllowPurchase = true;
        Debug.Log("Google: Purchase cancelled: " + itemID);
    }

    private void Goog_purchaseSignatureVerifiedEvent(Hashtable JSONData)
    {
        // Removes only this handler; the other three stay attached until the success, failure or
        // cancel callback removes them.
        IABAndroidManager.purchaseSignatureVerifiedEvent -= Goog_purchaseSignatureVerifiedEvent;
        Debug.Log("Google: Purchase signature verified event.");

        // Only the keys of the verification data are logged; nothing here changes state.
        foreach (DictionaryEntry pair in JSONData)
        {
            Debug.Log("Google: DictionaryEntry: " + pair.Key.ToString());
        }
    }

    private void Goog_RemoveIAPlisteners()
    {
        // Hides the spinner shown in RealPurchase. Removing a handler that is not attached does
        // nothing, so every callback can call this.
        LoadingSpinner.SetActiveRecursively(false);
		IABAndroidManager.purchaseSucceededEvent -= Goog_purchaseSucceededEvent;
        IABAndroidManager.purchaseFailedEvent -= Goog_purchaseFailedEvent;
        IABAndroidManager.purchaseCancelledEvent -= Goog_purchaseCancelledEvent;
        IABAndroidManager.purchaseSignatureVerifiedEvent -= Goog_purchaseSignatureVerifiedEvent;
    }

    private void Amzn_purchaseSuccessful(AmazonReceipt ItemReceipt)
    {
		// Follows the same steps as the Google success path, but for an Amazon receipt:
		// unsubscribe, lift the block, credit quantity and show the bought screen.
		Amzn_RemoveIAPlisteners();
        StoreItemButton.AllowPurchase = true;
        Debug.Log("AmazonReceipt.sku: " + ItemReceipt.sku);
        AndroidGameReporting.Call("logPurchaseSuccessful", ItemReceipt.sku);
        DR.PlayerCoins += quantity;
        ShowBoughtScreen();
    }

    private void Amzn_purchaseFailed(string error)
    {
		Amzn_RemoveIAPlisteners();
        StoreItemButton.AllowPurchase = true;
        Debug.Log("AmazonIAP failed, error: " + error);
        Message.DisplayMessage("Store_PurchaseError");
    }

    private void Amzn_RemoveIAPlisteners()
    {
        LoadingSpinner.SetActiveRecursively(false);
        AmazonIAPManager.purchaseSuccessfulEvent -= Amzn_purchaseSuccessful;
        AmazonIAPManager.purchaseFailedEvent -= Amzn_purchaseFailed;
    }

    void ShowConfirmScreen()
    {
        // Saves the confirm screen's old position and moves the screen onto the shared
        // placeholder. Its Yes and No buttons are pointed at this object so their messages reach
        // this component.
        CheckAudio();
        StoreItemButton.AllowPurchase = false;
        confirmScreen.SetActiveRecursively(true);
        confirmPosition = confirmScreen.transform.position;
        confirmScreen.transform.position = confirmPlaceHolderLocation.transform.position;
        confirmScreen.transform.Find("Yes").GetComponent<UIButtonMessage>().target = gameObject;
        confirmScreen.transform.Find("No").GetComponent<UIButtonMessage>().target = gameObject;
    }

    void ShowBoughtScreen()
    {
        // The bought screen is modal; the flag stays false until Deactivate runs.
        StoreItemButton.AllowPurchase = false;
        boughtScreen.SetActiveRecursively(true);
        // Saves the on-screen position before moving, so Deactivate can put the screen back.
        boughtScreenPosition = boughtScreen.transform.position;
        boughtScreen.transform.position = boughtScreenPlaceHolderLocation.transform.position;
        // The screen's button sends its message to this object.
        boughtScreen.transform.Find("Button").GetComponent<UIButtonMessage>().target = gameObject;

        if (item != ItemType.Costume)
        {
            // Shows a copy of this item's sprite object under the placeholder. The next line gives
            // the copy the same scale as its source.
            spriteObjectInstance = NGUITools.AddChild(spritePlaceHolderLocation, spriteObject);
            spriteObjectInstance.transform.localScale = spriteObject.transform.localScale;
            // A copy without a UISprite on its root gets its own UIPanel with depthPass enabled.
            if (spriteObjectInstance.GetComponent<UISprite>() == null)
            {
                UIPanel storePanel = spriteObjectInstance.AddComponent("UIPanel") as UIPanel;
                storePanel.depthPass = true;
            }
        }
        else
        {
            // Costume purchases refresh the label, price and star instead.
            CostumeCheck();
        }
    }

    void ShowFailScreen()
    {
        CheckAudio();
        StoreItemButton.AllowPurchase = false;
        failScreen.SetActiveRecursively(true);
        // This saves the bought screen's position, not the fail screen's, and Deactivate later
        // moves both screens to it.
        boughtScreenPosition = boughtScreen.transform.position;
        failScreen.transform.position = boughtScreenPlaceHolderLocation.transform.position;
        failScreen.transform.Find("Button").GetComponent<UIButtonMessage>().target = gameObject;
    }

    void ShowIAPMessages()
    {
        // Same steps as ShowFailScreen.
        CheckAudio();
        StoreItemButton.AllowPurchase = false;
        failScreen.SetActiveRecursively(true);
        boughtScreenPosition = boughtScreen.transform.position;
        failScreen.transform.position = boughtScreenPlaceHolderLocation.transform.position;
        failScreen.transform.Find("Button").GetComponent<UIButtonMessage>().target = gameObject;
    }

    void UpdateInventory()
    {
        // A costume is recorded as owned and worn at once.
        if (item == ItemType.Costume)
        {
            KaiaCostumeSwap.AddOwnedCostume(costumeName);
            KaiaCostumeSwap.ActiveCostume = costumeName;
        }
        else
        {
            // Inventory slots are the enum value minus one, so an ItemType with value 3 goes to
            // slot 2; a value of 0 would index -1.
            Debug.LogWarning(item.ToString() + ": Old count" + DR.Inventory[(int)item - 1]);
            DR.AddToInventory((int)item - 1, quantity);
            Debug.LogWarning(item.ToString() + ": New count" + DR.Inventory[(int)item - 1]);

            // Extras are added only when the two arrays match in length. On a mismatch, all extras
            // are skipped while the main item is still added.
            if (itemTypeArray.Length > 0 &&  itemTypeArray.Length == quantityArray.Length)
            {
                for (int i = 0; i < itemTypeArray.Length; i++)
                {
                    DR.AddToInventory((int)itemTypeArray[i] - 1, quantityArray[i]);
                }
            }
        }
    }

    void CostumeCheck()
    {
        if (localization == null)
        {
            localization = transform.Find("Label").GetComponent<UILocalize>();
            if (localization == null)
            {
                Debug.LogError("Cant find localization file", gameObject);
            }
        }

        // For non-costume items this method only caches the label component.
        if (item == ItemType.Costume)
        {
            if (KaiaCostumeSwap.PlayerOwnesCostume(costumeName))
            {
                if (costumeName == KaiaCostumeSwap.ActiveCostume)
                {
                    localization.key = "Store_Wearing";
                }
                else
                {
                    localization.key = "Store_Wear";
                }

                // Owned costumes show a price of 0.
                if (costLabel)
                {
                    costLabel.text = "0";
                }
                // Only the button of the worn costume shows its star. It broadcasts CostumeCheck
                // to each other star's parent so those buttons re-evaluate, then hides those
                // stars.
                if (costumeStar && KaiaCostumeSwap.ActiveCostume == costumeName)
                {
                    costumeStar.active = true;
                    if (otherCostumeStars.Length > 0)
                    {
                        foreach (GameObject star in otherCostumeStars)
                        {
                            star.transform.parent.BroadcastMessage("CostumeCheck", SendMessageOptions.DontRequireReceiver);
                            star.active = false;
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
                localization.key = "Store_BuyNow";
                if (costumeStar)
                {
                    costumeStar.active = false;
                }
            }
        
            // The new key is applied through OnLocalize, and that step is skipped while no
            // Localization instance exists.
            if (Localization.instance)
            {
                localization.OnLocalize(Localization.instance);
            }
        }
    }

    void Deactivate()
    {
        // Puts both screens back at the position saved by the last Show call and removes the
        // sprite copy before purchases are allowed again.
        boughtScreen.transform.position = boughtScreenPosition;
        failScreen.transform.position = boughtScreenPosition;
        Destroy(spriteObjectInstance);

        StoreItemButton.AllowPurchase = true;
    }
}
