using UnityEngine;

/// <summary>
/// Changes between the Store screens and the info screens when pressing the "i" button.
/// </summary>
public class InfoButton : UIButtonActivateObject
{
    public string[] spriteNameArray= new string[2];     // Used for different sprites
    public Vector3[] itemPositionArray;
    public UICamera scrollCamera;
    private int currentScreenID;
    private bool isReturning;
    private UIImageButton imageButton;

    void Start()
    {
        if (!imageButton)
        {
            imageButton = GetComponent<UIImageButton>();
        }
    }

    void Update()
    {
        if (StoreItemButton.AllowPurchase == false)
            imageButton.ignoreInput = true;
        else
            imageButton.ignoreInput = false;

        imageButton.target.MarkAsChanged();
    }

    protected override void OnClick()
    {
        if (StoreItemButton.AllowPurchase)
        {
            if (isReturning)
            {
                ReturnToCurrentScreen(currentScreenID);
            }
            else
            {
                for (int i = 0; i < objectToDeactivateArray.Length; ++i)
                {
                    if (objectToDeactivateArray[i].active)
                    {
                        ActivateInfoScreen(i);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deactivates the current object and activates the info object
    /// </summary>
    /// <param name="currentScreen">The index for the object to activate/deactivate</param>

    private void ActivateInfoScreen(int currentScreen)
    {
        objectToDeactivateArray[currentScreen].SetActiveRecursively(false);

        currentScreenID = currentScreen;

        objectToActivateArray[0].SetActiveRecursively(true);

        objectToActivateArray[1].SetActiveRecursively(true);

        SpriteChange(1);

        MoveCameraToItem(currentScreen);

        isReturning = true;
    }

    /// <summary>
    /// Returns to the current screen before moving to the info screen
    /// </summary>
    /// <param name="currentScreen">The index of the screen to return to</param>
    private void ReturnToCurrentScreen(int currentScreen)
    {
        objectToDeactivateArray[currentScreen].SetActiveRecursively(true);

        objectToActivateArray[0].SetActiveRecursively(false);

        objectToActivateArray[1].SetActiveRecursively(false);

        SpriteChange(0);

        isReturning = false;
    }

    private void ChangeScreen()
    {
        Debug.Log("Changing screen");
        SpriteChange(0);

        objectToActivateArray[0].SetActiveRecursively(false);

        isReturning = false;

        GameObject[] popUp;
        popUp = GameObject.FindGameObjectsWithTag("PopUp");

        if (popUp != null)
        {
            foreach (GameObject o in popUp)
            {
                Destroy(o);
            }
        }
    }

    /// <summary>
    ///  Moves the camera to the corresponding selected item
    /// </summary>
    private void MoveCameraToItem(int currentScreen)
    {
        if (scrollCamera && itemPositionArray.Length > currentScreen)
        {
            scrollCamera.transform.localPosition = itemPositionArray[currentScreen];
        }
    }

    /// <summary>
    /// Allows for sprite changes based on the name of the object 
    /// </summary>
    private void SpriteChange(int nameID)
    {
        if (imageButton)
        {
            imageButton.normalSprite = spriteNameArray[nameID];
            imageButton.hoverSprite = spriteNameArray[nameID];
            imageButton.pressedSprite = spriteNameArray[nameID]+"DOWN";
            imageButton.UpdateSprite();
        }
    }
}
