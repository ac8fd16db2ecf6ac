/*
 * Opens and closes the store over whatever screen the player came from, using the activate and
 * deactivate lists of UIButtonActivateObject. Awake saves the inspector lists as defaults. OnClick
 * swaps in a per-screen list chosen from OnClick_SetScreenType.LastScreen, runs the base toggle,
 * then switches the store panels and the default tab. Static flags let other code open the store
 * when this button enables and send the player back to LastLevelID. Clicks and per-frame input are
 * gated by StoreItemButton.AllowPurchase.
 */
using UnityEngine;

public class StoreMenuButton : UIButtonActivateObject
{
    /// <summary>
    /// Set when the store is opened through ActivateStore; the next click then loads LastLevelID
    /// instead of toggling.
    /// </summary>
    public static bool ReturnToLastLevel = false;
    public static bool ActivateStore = false;
    public static bool IsDisplaying = false;
    public static int LastLevelID = 0;

    public UIPanel storePanel;
    public UIPanel sliderPanel;

    public bool activatePanel = false;

    public StoreTabButton defaultTab;

    public GameObject[] defaultObjectsToActivate;
    public GameObject[] defaultObjectsToDeactivate;

    public GameObject[] worldMenuPaidObjects;
    public GameObject[] worldMenuFreeObjects;
    public GameObject[] sampleObjects;
    public GameObject[] grasslandsObjects;
    public GameObject[] iceObjects;
    public GameObject[] desertObjects;
    public GameObject[] forestObjects;
    public GameObject[] lavaObjects;

    public GameObject[] alternateObjectsToDeactivate;
    public GameObject tapToSkip;

    UIImageButton imageButton;
    UIButtonSound buttonSound;

    void Awake()
    {
        // Kept so OnClick can restore the inspector lists when no previous screen is recorded.
        defaultObjectsToActivate = objectToActivateArray;
        defaultObjectsToDeactivate = objectToDeactivateArray;
        imageButton = GetComponent<UIImageButton>();
        buttonSound = GetComponent<UIButtonSound>();
    }

    void OnEnable()
    {
        // A pending request opens the store as soon as this button enables. The request is cleared
        // so it runs only once.
        if (ActivateStore)
        {
            StoreTabButton.defaultSettings = false;
            ActivateStore = false;
            Activate();
            ReturnToLastLevel = true;
            tapToSkip.SetActiveRecursively(false);
        }
    }

	void Update()
	{
		// Copies the shared purchase flag into the button every frame, so the button cannot be
		// pressed while a purchase or result screen is up.
		if (!StoreItemButton.AllowPurchase)
        {
			imageButton.ignoreInput = true;
			buttonSound.ignoreInput = true;
		}
	    else
	    {
	        imageButton.ignoreInput = false;
	        buttonSound.ignoreInput = false;
	    }
	}

    protected override void OnClick()
    {
        if (!StoreItemButton.AllowPurchase)
        {
            return;
        }

        // Only level IDs of 2 or more are returned to. The flags are cleared so the next visit
        // behaves normally.
        if (ReturnToLastLevel && LastLevelID >= 2)
        {
            Debug.Log("Returning");
            KQSceneManager.LoadScene(LastLevelID);
            ReturnToLastLevel = false;
            StoreTabButton.initialized = false;
        }
        else
        {
            if (OnClick_SetScreenType.LastScreen != ScreenType.Undefined)
            {
                // A screen's list replaces the activation list only if it has entries. An empty
                // list keeps whatever the array held before, which may be an earlier screen's
                // choice rather than the default.
                switch (OnClick_SetScreenType.LastScreen)
                {
                    case ScreenType.WorldMenuPaid:
                        if (worldMenuPaidObjects.Length > 0) { objectToActivateArray = worldMenuPaidObjects; }
                        break;
                    case ScreenType.WorldMenuFree:
                        if (worldMenuFreeObjects.Length > 0) { objectToActivateArray = worldMenuFreeObjects; }
                        break;
                    case ScreenType.Sample:
                        if (sampleObjects.Length > 0) { objectToActivateArray = sampleObjects; }
                        break;
                    case ScreenType.Grasslands:
                        if (grasslandsObjects.Length > 0) { objectToActivateArray = grasslandsObjects; }
                        break;
                    case ScreenType.Ice:
                        if (iceObjects.Length > 0) { objectToActivateArray = iceObjects; }
                        break;
                    case ScreenType.Desert:
                        if (desertObjects.Length > 0) { objectToActivateArray = desertObjects; }
                        break;
                    case ScreenType.Forest:
                        if (forestObjects.Length > 0) { objectToActivateArray = forestObjects; }
                        break;
                    case ScreenType.Lava:
                        if (lavaObjects.Length > 0) { objectToActivateArray = lavaObjects; }
                        break;
                    default:
                        break;
                }
                if (alternateObjectsToDeactivate.Length > 0)
                {
                    objectToDeactivateArray = alternateObjectsToDeactivate;
                }
            }
            else
            {
                // With no recorded screen, both lists go back to the values saved in Awake.
                objectToActivateArray = defaultObjectsToActivate;
                objectToDeactivateArray = defaultObjectsToDeactivate;
            }

            base.OnClick();
            // Refresh is broadcast once after the base toggle and again after the panels change.
            NGUITools.Broadcast("Refresh");

            // When activatePanel is true the panels are enabled; when false, the default tab is
            // selected and the panels are disabled.
            if (activatePanel)
            {
                if (sliderPanel)
                {
                    sliderPanel.enabled = true;
                }
                if (storePanel)
                {
                    storePanel.enabled = true;
                }
                if (defaultTab && !StoreTabButton.defaultSettings)
                {
                    Debug.LogWarning("defaultsettings");
                }
            }
            else
            {
                if (defaultTab)
                {
                    defaultTab.ActivateTab();
                }
                if (sliderPanel)
                {
                    sliderPanel.enabled = false;
                }
                if (storePanel)
                {
                    storePanel.enabled = false;
                }
            }

            NGUITools.Broadcast("Refresh");
        }
    }
}
