/*
 * Opens the store when purchases are allowed. A click activates every tab object, enables the
 * store and slider panels, runs the inherited activate/deactivate step and marks the store as
 * displayed, then after a short wait tells the first tab to activate. Each frame the button's
 * image and sound input follow StoreItemButton.AllowPurchase, so the button can't be pressed while
 * a store result screen is open.
 */
using System.Collections;
using UnityEngine;
public class GemButton : UIButtonActivateObject
{
    public GameObject[] tabArray;
    public UIPanel storePanel;
    public UIPanel sliderPanel;
    public UIImageButton imageButton;
    public UIButtonSound buttonSound;

    void OnEnable()
    {
        // If the first object this button hides is already active when the button is enabled, the
        // world menu flag is raised.
        if (objectToDeactivateArray[0].active)
        {
            OnEnable_ActivateWorldMenu.ActivateWorldMenu = true;
        }
        imageButton = GetComponent<UIImageButton>();
        buttonSound = GetComponent<UIButtonSound>();
    }

    void Update()
    {
        if (StoreItemButton.AllowPurchase == false)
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
        if (StoreItemButton.AllowPurchase)
        {
            GetComponent<UIImageButton>().ignoreInput = false;
            StoreTabButton.defaultSettings = false;

            foreach (GameObject o in tabArray)
            {
                o.SetActiveRecursively(true);
            }

            if (storePanel)
                storePanel.enabled = true;

            if (sliderPanel)
                sliderPanel.enabled = true;

            base.OnClick();

            StartCoroutine(DelayedActivate());
            StoreMenuButton.IsDisplaying = true;
        }
    }
    
    IEnumerator DelayedActivate()
    {
        yield return new WaitForSeconds(0.02f);
        tabArray[0].SendMessage("ActivateTab");
    }

    void OnDisable()
    {
        StoreTabButton.defaultSettings = true;
    }
}
