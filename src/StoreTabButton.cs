/*
 * Runs a row of store tabs in which one tab is raised and enlarged and the others shift sideways.
 * Selecting a tab runs the base activate/deactivate toggle and swaps its background to the big
 * sprite. It then re-enables every tab in storeTabArray, whose OnEnable resets each to the small
 * sprite, and calls Displace on each. The selected tab disables itself, so its Update stops and
 * its next enable resets it. The static defaultSettings decides whether tab 0 selects itself
 * through the click path or directly.
 */
using UnityEngine;

public class StoreTabButton : UIButtonActivateObject
{
    private string[] spriteNameArray = { "KQ_HUD_storeTabSmall", "KQ_HUD_storeTabBig" };

    private UISprite uiSprite;
    private UISprite icon;
    private Vector3 iconScale;
    private Vector3 tabScale;
    private Vector3 originalPos;

    private UIButtonSound buttonSound;

    public bool Locked = false;

    public int tabID;
    public StoreTabButton[] storeTabArray;
    public MessageCenter message;

    public static bool initialized = false;
    static bool _defaultSettings = true;
    /// <summary>
    /// Every change is logged. StoreMenuButton sets this false when it opens the store from its
    /// ActivateStore request.
    /// </summary>
    public static bool defaultSettings
    {
        get { return _defaultSettings; }
        set
        {
            Debug.Log("Setting DefaultSettings to: " + value);
            _defaultSettings = value;
        }
    }

    void Awake()
    {
        Debug.Log(name + "::Awake()", gameObject);
        if (uiSprite == null)
        {
            uiSprite = transform.Find("Background").GetComponent<UISprite>();
        }
        if (icon == null)
        {
            icon = transform.Find("Icon").GetComponent<UISprite>();
        }

        // Zero means not captured yet, so the first layout values are kept.
        if (originalPos == Vector3.zero)
        {
            originalPos = transform.localPosition;
        }
        if (iconScale == Vector3.zero)
        {
            iconScale = icon.transform.localScale;
        }

        if (tabScale == Vector3.zero)
        {
            tabScale = uiSprite.transform.localScale;
        }

        buttonSound = GetComponent<UIButtonSound>();
    }

    void Start()
    {
        Debug.Log(name + "::Start()", gameObject);
        // Tab 0 opens the store. When defaultSettings holds it goes through OnClick, which honours
        // Locked and the purchase flag; otherwise it calls ActivateTab directly with neither
        // check.
        if (tabID == 0 && defaultSettings)
        {
            OnClick();
            initialized = true;
        }
        else if (tabID == 0 && !defaultSettings)
        {
            ActivateTab();
        }
    }

    void Update()
    {
        // The tab sound ignores input whenever purchases are blocked.
        buttonSound.ignoreInput = !StoreItemButton.AllowPurchase;
    }

    protected override void OnClick()
    {
        Debug.Log(name + "::OnClick()", gameObject);
        if (Locked)
        {
            message.DisplayMessage("MainMenu_UnlockGame");
        }
        else if (StoreItemButton.AllowPurchase)
        {
            ActivateTab();
        }
    }

    public void ActivateTab()
    {
        base.OnClick();
        // Only a tab showing the small sprite is promoted, so selecting an already selected tab
        // just reruns the base toggle.
        if (spriteNameArray.Length > 0 && uiSprite.spriteName == spriteNameArray[0])
        {
            uiSprite.spriteName = spriteNameArray[1];
            // The scale comes from MakePixelPerfect and is then enlarged by half.
            uiSprite.MakePixelPerfect();
            uiSprite.transform.localScale *= 1.5f;
            transform.localPosition = originalPos + new Vector3(0, 12, 0);
            icon.transform.localScale = iconScale * 1.5f;

            if (storeTabArray.Length > 0)
            {
                foreach (StoreTabButton btn in storeTabArray)
                {
                    if (btn != null)
                    {
                        // Enabling a disabled tab runs its OnEnable, which restores the small
                        // sprite and depth 0.
                        btn.enabled = true;
                        if (btn.buttonSound) { btn.buttonSound.enabled = true; }
                        btn.Displace(tabID);
                    }
                }
            }
            buttonSound.enabled = false;
            uiSprite.depth = 3;
            uiSprite.OnUpdate();
            uiSprite.MarkAsChanged();
            // Disabling this component stops its Update, so the selected tab's sound stays off
            // until another tab re-enables it.
            enabled = false;
        }
    }

    void OnEnable()
    {
        Debug.Log(name + "::OnEnable()", gameObject);
        uiSprite.spriteName = spriteNameArray[0];
        uiSprite.depth = 0;
        icon.depth = 6;
    }

    public void Displace(int id)
    {
        Debug.Log("Displace(" + tabID + ") " + name, gameObject);
        // Tabs with a lower ID move 40 units left of their saved position and tabs with a higher
        // ID move 40 right. With tab 2 selected, tab 1 ends at originalPos.x - 40 and tab 3 at
        // originalPos.x + 40; a matching ID keeps its current position.
        if (tabID < id)
        {
            transform.localPosition = originalPos - new Vector3(40, 0, 0);
        }
        else if (tabID > id)
        {
            transform.localPosition = originalPos + new Vector3(40, 0, 0);
        }
        uiSprite.depth = 0;
        icon.transform.localScale = iconScale;
        uiSprite.transform.localScale = tabScale;
        uiSprite.OnUpdate();
    }
}
