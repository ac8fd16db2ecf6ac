/*
 * Shows an on/off setting as one of two background sprites, where the second sprite means on. Each
 * enable reads the saved value from IOSDocumentPrefs under playerPrefsName. Clicks and SetState
 * change only the sprite and isActive, and nothing here writes the value back.
 */
using System;
using UnityEngine;
/// <summary>
/// Sprite button.
/// </summary>

public class ToggleButton : MonoBehaviour
{

    public String playerPrefsName;

    public bool isActive = true;
    UISprite sprite;
    public String[] spriteNameArray = new String[2];
    private void OnEnable()
    {
        if (!sprite)
        {
            sprite = transform.Find("Background").GetComponent<UISprite>();
        }

        Debug.Log("OnEnable -> CheckDefaultState");
        CheckDefaultState();
    }

    public void OnClick()
    {
        // The current sprite decides the toggle; a sprite matching neither name leaves everything
        // unchanged.
        if (sprite.spriteName == spriteNameArray[0])
        {
            sprite.spriteName = spriteNameArray[1];
            isActive = true;
        }
        else if (sprite.spriteName == spriteNameArray[1])
        {
            sprite.spriteName = spriteNameArray[0];
            isActive = false;
        }
    }

    public void SetState(bool state)
    {
        if (state)
        {
            sprite.spriteName = spriteNameArray[1];
            isActive = true;
        }
        else
        {
            sprite.spriteName = spriteNameArray[0];
            isActive = false;
        }
    }

    void CheckDefaultState()
    {
        if (IOSDocumentPrefs.HasKey(playerPrefsName))
        {
            // TryParse sets isActive to false when the stored text is not a boolean, so unreadable
            // values show as off.
            bool.TryParse(IOSDocumentPrefs.GetString(playerPrefsName, String.Empty), out isActive);
            if (isActive)
            {
                Debug.Log(playerPrefsName + " is " + isActive);
                sprite.spriteName = spriteNameArray[1];
            }
            else
            {
                sprite.spriteName = spriteNameArray[0];
            }
        }
        else
        {
            // A missing key starts the toggle as on.
            SetState(true);
        }
    }
}
