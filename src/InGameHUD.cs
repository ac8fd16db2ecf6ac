/*
 * Drives the in-level HUD. It listens to EventPublisher level, pause and inventory events and
 * keeps the paths, par, retries and moves displays current. It also runs one item button that
 * cycles through inventory slots. The selected slot index, selectedItem, is shared by the cycling,
 * display and use methods. NextItem and PreviousItem move it past empty DR.Inventory slots, and
 * ItemCheck then enables the button, refreshes the count badge, swaps sprites and may show a
 * first-use description.
 */
using UnityEngine;

public class InGameHUD : MonoBehaviour {

    public bool pause;
    public AudioSource myAudioSource;
    public bool music = true;
    public bool sfx = true;

    public Items itemScript;
    
    public GUIStyle shadowStyle;

    // HUD
    public int selectedItem = 0;
    /// <summary>
    /// Sprite base names for the item button, indexed by selectedItem; item cycling wraps at the
    /// length of this array, not at the length of itemTypes.
    /// </summary>
    public string[] items = new string[] {
        "KQ_HUD_BossBattle_00", 
        "KQ_HUD_BossBattle_Unlocked_00", 
        "KQ_HUD_Coins_00",
        "KQ_HUD_BossBattle_00",
        "KQ_HUD_BossBattle_00",
        "KQ_HUD_BossBattle_00",
        "KQ_HUD_BossBattle_00"
    };
    /// <summary>
    /// Item type for each slot, shared statically with ItemDescDisplay, which uses the same slot id
    /// to build prefs and localization keys.
    /// </summary>
    public static ItemType[] itemTypes = {
        ItemType.Shovel,
        ItemType.GoldenShovel,
        ItemType.Bomb,
        ItemType.Torch,
        ItemType.GemFinder,
        ItemType.ExtraPath,
        ItemType.QuickPath,
        ItemType.AnimalRescue,
        ItemType.PerfectPath
    };
    
    bool cameraOptionsDisplaying;
    
    public UIImageButton itemButton;
    public GameObject inventory;
    public AnimateNGUI inventoryAni;
    public UILabel inventoryLabel;
    public Transform inventoryLabelBg;

    public ItemDescDisplay itemDescManager;

    public ScrollCameraScript scrollCameraScript;

    public UILabel pathsLabel;
    public UILabel parPathsLabel;
    public UILabel levelNameLabel;
    public UILabel retriesLabel;
    public UILabel parRetriesLabel;
    public UILabel storeLabel;
    public GameObject movesLabel;
    
    string[] currentMoves = new string[2];
    
    public GameObject endGameMenu;
    public GameObject HUD;
    
    public GameObject coinPickup;
    public GameObject undoButton;
    public GameObject skipPreviewButton;
    public GameObject retriesObject;
    
    public GameObject storeMessage;
    
    public GameObject cameraButton;
    public GameObject pathsObject;
    
    /// <summary>
    /// Announces the HUD as soon as the component is created; OnLevelWasLoaded announces it again
    /// after each scene load.
    /// </summary>
    void Awake(){
        EventPublisher.OnHUDLoaded();
    }
    
    /// <summary>
    /// Handlers are subscribed before the refresh, so later inventory changes reach ItemCheck and
    /// UpdateInventory. The camera lock icon is matched to the current mode and shown only in
    /// Centered mode.
    /// </summary>
    void OnEnable(){
        EventPublisher.LevelStart += LevelStartHandler;
        EventPublisher.LevelEnd += LevelEndHandler;
        EventPublisher.LevelEvent += LevelEventHandler;
        EventPublisher.PauseEvent += PauseEventHandler;
        EventPublisher.InventoryChanged += ItemCheck;
        EventPublisher.InventoryChanged += UpdateInventory;
        // The counter object is switched on first; UpdateInventory then hides it again if the
        // selected slot is empty.
        inventory.active = true;
        UpdateInventory();
        scrollCameraScript = Camera.main.GetComponent<ScrollCameraScript>();
        if(scrollCameraScript.CurrentMode == CameraMode.Centered){
            cameraButton.transform.FindChild("LockIcon").gameObject.active = true;    
        }
        else{
            cameraButton.transform.FindChild("LockIcon").gameObject.active = false;
        }
    }
    
    /// <summary>
    /// Only level IDs above 3 get the whole HUD reactivated. The inventory animation for new
    /// wishing-well items plays once, and the flag is cleared so the next load does not replay it.
    /// </summary>
    void OnLevelWasLoaded(){
        if(KQSceneManager.LoadedLevelID > 3){
            HUD.SetActiveRecursively(true);    
        }
        NextItem();
        EventPublisher.OnHUDLoaded();
        if(DR.NewWishingWellItems == true){
            inventoryAni.StartANI();
            DR.NewWishingWellItems = false;
        }
    }
    
    /// <summary>
    /// Removing a handler that is not subscribed does nothing in C#, so running both OnDisable and
    /// OnDestroy leaves no duplicate subscriptions.
    /// </summary>
    void OnDestroy(){
        EventPublisher.LevelStart -= LevelStartHandler;
        EventPublisher.LevelEnd -= LevelEndHandler;
        EventPublisher.LevelEvent -= LevelEventHandler;
        EventPublisher.PauseEvent -= PauseEventHandler;
        EventPublisher.InventoryChanged -= ItemCheck;
        EventPublisher.InventoryChanged -= UpdateInventory;
    }
    
    void OnDisable(){
        EventPublisher.LevelStart -= LevelStartHandler;
        EventPublisher.LevelEnd -= LevelEndHandler;
        EventPublisher.LevelEvent -= LevelEventHandler;
        EventPublisher.PauseEvent -= PauseEventHandler;
        EventPublisher.InventoryChanged -= ItemCheck;
        EventPublisher.InventoryChanged -= UpdateInventory;
    }
    
    /// <summary>
    /// Retries are shown only for bonus levels; any other level type hides the retries object.
    /// Inventory and moves are then refreshed for the new level.
    /// </summary>
    void LevelStartHandler(object sender, LevelStartEventArgs e){
        parPathsLabel.text = e.parPaths.ToString();
        levelNameLabel.text = e.levelName;
        if(GameManager.Instance.levelType == LevelType.Bonus){
            retriesLabel.text = GameManager.bonusLevelRetries.ToString();
            Debug.Log(GameManager.bonusLevelRetries);
        }
        else{
            retriesObject.SetActiveRecursively(false);
        }
        UpdateInventory();
        UpdateMoves();
    }
    /// <summary>
    /// Cursor moves only change the remaining-move count. Input, Kaia stopping and undo also
    /// refresh the path count and show the undo button when UndoManager reports an undo is
    /// possible; nothing here hides it.
    /// </summary>
    void LevelEventHandler(object sender, LevelEventArgs e){
        switch(e.eventTrigger){
            case EventTriggerType.OnCursorMove:
                UpdateMoves();        
            break;
            case EventTriggerType.OnInput:
            case EventTriggerType.OnKaiaStop:
            case EventTriggerType.OnUndo:
                Debug.LogWarning("Updating paths");
                UpdateMoves();
                UpdatePaths();
                if(UndoManager.CanUndo() == true){
                    undoButton.SetActiveRecursively(true);   
                }
                break;
        }
    }
    
    /// <summary>
    /// The HUD comes back in OnLevelWasLoaded, but only for level IDs above 3.
    /// </summary>
    void LevelEndHandler(object sender, LevelEndEventArgs e){
        HUD.SetActiveRecursively(false);
        pathsObject.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// On unpause the selection moves on to the next non-empty slot.
    /// </summary>
    void PauseEventHandler(bool isPaused){
        if(isPaused == false){
            NextItem();
        }
    }
    
    /// <summary>
    /// A disabled button sprite, set by ItemDisable when every slot is empty, makes a tap show the
    /// store message. Otherwise the use event is published and a "&lt;ItemType&gt;_used" pref is
    /// written, which stops ItemDescDisplay.CheckDescription from showing that item again.
    /// Analytics then get the two parts of GameManager.Instance.splitString.
    /// </summary>
    void UseItem(){
        if(itemButton.target.enabled == false){
            storeMessage.SetActiveRecursively(true);
        }
        else{
            if(selectedItem < itemTypes.Length){
                EventPublisher.OnItemUse(this, itemTypes[selectedItem]);
            }
            IOSDocumentPrefs.SetInt(itemTypes[selectedItem].ToString() + "_used", 1);
            
            BFGAnalytics.UseItem(itemTypes[selectedItem].ToString(), GameManager.Instance.splitString[0], GameManager.Instance.splitString[1]);
        }
    }
    // Increment itemNumber to give next Item
    public void NextItem(){
        // Starts the search with no empty slots counted yet.
        NextItem(0);
    }

    // Overload function that ignores items with a count of zero.
    private void NextItem(int emptyItemCounter){
        // Any change of selection, manual or automatic, stops the inventory animation started in
        // OnLevelWasLoaded.
        inventoryAni.StopANI();
        if(emptyItemCounter < items.Length){
            selectedItem++;
            if(selectedItem >= items.Length){
                selectedItem = 0;
            }
            if(DR.Inventory[selectedItem] == 0){
                NextItem(emptyItemCounter = emptyItemCounter + 1);
            }
            else{
                // it's not zero, show it!
                Debug.Log("NextItem");
                ItemCheck();
            }
        }
        else{
            // No Items have a non-zero count!
            ItemDisable();
            return;
        }
    }
    
    //decrement itemnumber to give previous item
    void PreviousItem(){
        PreviousItem(0);
    }
    /// <summary>
    /// Mirrors NextItem: moves back one slot, wrapping from 0 to the last index, and disables the
    /// button after items.Length empty slots.
    /// </summary>
    void PreviousItem(int emptyItemCounter){
        inventoryAni.StopANI();
        if(emptyItemCounter < items.Length){
            selectedItem--;
            if(selectedItem < 0){
                selectedItem = items.Length - 1;
            }
            if(DR.Inventory[selectedItem] == 0){
                // it's zero, so keep going!
                PreviousItem(emptyItemCounter = emptyItemCounter + 1);
            }
            else{
                // it's not zero, show it!
                Debug.Log("PreviousItem");
                ItemCheck();
            }
        }
        else{
            // No items have a non-zero count!
            ItemDisable();
            return;
        }
    }

    //check for available item

    public void ItemCheck(){ ItemCheck(true); }
    /// <summary>
    /// A stocked slot is enabled, its count refreshed, its sprites swapped and, when asked, its
    /// first-use description checked. An empty slot goes to NextItem, which finds a stocked slot
    /// and calls back here.
    /// </summary>
    public void ItemCheck(bool CheckDesc = true){
        if (DR.Inventory[selectedItem] > 0){
            ItemEnable();
            UpdateInventory();
            ItemImageChange();
            if(CheckDesc == true){
                itemDescManager.CheckDescription(selectedItem);
            }
        }
        else{
            Debug.LogWarning("Does not have item");
            NextItem();
        }
    }
    
    /// <summary>
    /// Normal and hover sprites use the base name. The pressed sprite inserts "DOWN" before the
    /// last three characters, so "KQ_HUD_Coins_00" becomes "KQ_HUD_CoinsDOWN_00". Pixel-perfect
    /// mode is on only while UpdateSprite sizes the sprite, and the result is then enlarged 1.7
    /// times.
    /// </summary>
    void ItemImageChange(){
        if(selectedItem < items.Length){
            
            string itemSpriteName = items[selectedItem].ToString();
            itemButton.normalSprite = items[selectedItem].ToString();
            itemButton.hoverSprite = items[selectedItem].ToString();
            itemSpriteName = items[selectedItem].ToString();
            itemButton.pressedSprite = itemSpriteName.Insert(itemSpriteName.Length - 3, "DOWN");
            itemButton.makePixelPerfect = true;
            itemButton.UpdateSprite();
            itemButton.target.transform.localScale *= 1.7f;
            itemButton.makePixelPerfect = false;
        }
    }
    
    void ItemEnable(){
        itemButton.target.enabled = true;
        storeLabel.enabled = false;
    }

    /// <summary>
    /// The store label replaces the item, and the disabled button sprite is what UseItem checks to
    /// show the store message instead; the count badge is hidden too.
    /// </summary>
    void ItemDisable(){
        storeLabel.enabled = true;
        itemButton.target.enabled = false;
        inventory.SetActiveRecursively(false);
    }
    
    public void Update(){
        if(Input.GetKeyDown(KeyCode.O)){
            DR.AddToInventory(4, 1);
            UseItem();
        }
    }

    /// <summary>
    /// The badge is switched on only for counts above one; a count of one leaves it as it was.
    /// Counts up to 99 use the 60×60 short background and larger counts the 84×50 long one, so 150
    /// gets the long one. An empty slot hides the badge and moves the selection on.
    /// </summary>
    public void UpdateInventory(){
        // Unity's object test is false when the reference is unassigned or destroyed.
        if(!inventory){
            Debug.LogWarning("No inventory counter object!");
            return;
        }
        if (DR.Inventory[selectedItem] > 0){    
            if(DR.Inventory[selectedItem] > 1){
                inventory.SetActiveRecursively(true);
            }
            int inventoryInt = DR.Inventory[selectedItem];
            inventoryLabel.text = inventoryInt.ToString();
            if(inventoryInt <= 99){
                inventoryLabelBg.GetComponent<UISprite>().spriteName = "KQ_HUD_itemsNumberContainer_00";
                inventoryLabelBg.localScale = new Vector3(60,60,1);
            }
            if(inventoryInt > 99){
                inventoryLabelBg.GetComponent<UISprite>().spriteName = "KQ_HUD_itemsNumberContainerLong_00";
                inventoryLabelBg.localScale = new Vector3(84,50,1);
            }
        }
        else {
            inventory.SetActiveRecursively(false);
            Debug.Log("UpdateInventory->NextItem");
            NextItem();
        }
    }
    
    /// <summary>
    /// Remaining moves are the maximum path length minus the current length: 12 and 5 give 7, which
    /// MoveTracker draws near the cursor.
    /// </summary>
    void UpdateMoves(){
        movesLabel.GetComponent<MoveTracker>().movesLeft = KaiaDrawPathInput.MaxPathLength - KaiaDrawPathInput.CurrentPathLength;
    }
    
    void UpdatePaths(){
        pathsLabel.text = GameManager.Instance.playerPaths.ToString();
        // The null check skips this when no undo button is assigned.
        if(DR.savedUndoStep > 0 && undoButton != null){
            undoButton.SetActiveRecursively(true);   
        }
    }
    
    /// <summary>
    /// The static flags are set before the scene switch so the main menu scene opens the store and
    /// has the level ID to return to. Load() only shows the loading visuals; the scene is loaded
    /// here.
    /// </summary>
    void LoadStore(){
        LoadingScreen.Load();
        StoreMenuButton.ActivateStore = true;
        StoreMenuButton.LastLevelID = KQSceneManager.LoadedLevelID;
        MainMenuManager.StartState = MenuState.Unmanaged;
        KQSceneManager.LoadScene("MainMenu_ngui");
    }
    
    /// <summary>
    /// Flips between Panning and Centered, and any other mode becomes Panning. As in OnEnable, the
    /// lock icon shows only in Centered mode. Nothing happens without a ScrollCameraScript.
    /// </summary>
    public void ToggleCamera(){
        if(scrollCameraScript){
            if(scrollCameraScript.CurrentMode == CameraMode.Panning){
                scrollCameraScript.CurrentMode = CameraMode.Centered;
                cameraButton.transform.FindChild("LockIcon").gameObject.active = true;
            }
            else{
                scrollCameraScript.CurrentMode = CameraMode.Panning;
                cameraButton.transform.FindChild("LockIcon").gameObject.active = false;
            }
        }
    }
    
	//call undo
	void Undo(){
		// The undo runs before the OnUndo event, so handlers such as LevelEventHandler read the
		// state after the undo; the undo counter is raised last.
		UndoManager.Undo();
        EventPublisher.OnLevelEvent(this, EventTriggerType.OnUndo, 4);
        GameManager.Instance.timesUndoed++;
	}
	
}
