/*
 * An on/off button whose starting state is read from several saved keys, shown through an NGUI
 * image button or a plain background sprite. With an image button, the normal, hover and pressed
 * sprite names switch together and UpdateSprite applies them; otherwise only the background sprite
 * changes. Clicks flip isActive and the sprites, and no value is saved back.
 */
using System;
using UnityEngine;
/// <summary>
/// Sprite button.
/// </summary>

public class ToggleButtonMultiple : MonoBehaviour
{
    public string[] playerPrefsNameArray = new string[2];
    public bool isActive = true;
    UISprite sprite;
    public UIImageButton imageButton;
    public String[] spriteNameArray = new String[2];

    private void OnEnable()
    {
        if (!sprite)
        {
            sprite = transform.Find("Background").GetComponent<UISprite>();
        }
        if (!imageButton)
        {
            imageButton = GetComponent<UIImageButton>();
        }
        CheckDefaultState();
    }

    public void OnClick()
    {
        // Unlike ToggleButton, the click follows isActive rather than the current sprite name.
        if (!isActive)
        {
            if (imageButton)
            {
                imageButton.normalSprite = spriteNameArray[1];
                imageButton.hoverSprite = spriteNameArray[1];
                // The pressed name inserts _Down three characters before the end, so Music_On
                // becomes Music_Down_On. Names shorter than three characters throw.
                imageButton.pressedSprite = spriteNameArray[1].Insert(spriteNameArray[1].Length - 3, "_Down");
                imageButton.UpdateSprite();
            }
            else
            {
                sprite.spriteName = spriteNameArray[1];
            }
            isActive = true;
        }
        else if (isActive)
        {
            if (imageButton)
            {
                imageButton.normalSprite = spriteNameArray[0];
                imageButton.hoverSprite = spriteNameArray[0];
                imageButton.pressedSprite = spriteNameArray[0].Insert(spriteNameArray[0].Length - 3, "_Down");
                imageButton.UpdateSprite();
            }
            else
            {
                sprite.spriteName = spriteNameArray[0];
            }

            isActive = false;
        }
    }

    public void SetState(bool state)
    {
        // Changes only the background sprite, not the image button's sprite names.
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
        // Keys are read in order. The first key that parses true turns the button on and stops the
        // loop; a false key sets it off and moves on; a missing key calls SetState(true) and moves
        // on. So the last key reached decides the result. For keys A = False and B missing,
        // isActive ends true while the image button keeps the off names.
        foreach (string pref in playerPrefsNameArray)
        {
            if (IOSDocumentPrefs.HasKey(pref))
            {
                bool.TryParse(IOSDocumentPrefs.GetString(pref, String.Empty), out isActive);
                if (isActive)
                {
                    Debug.Log(pref + " is " + isActive);
                    if (imageButton)
                    {
                        imageButton.normalSprite = spriteNameArray[1];
                        imageButton.hoverSprite = spriteNameArray[1];
                        imageButton.pressedSprite = spriteNameArray[1].Insert(spriteNameArray[1].Length - 3, "_Down");
                    }
                    else
                    {
                        sprite.spriteName = spriteNameArray[1];
                    }
                    break;
                }
                else
                {
                    if (imageButton)
                    {
                        imageButton.normalSprite = spriteNameArray[0];
                        imageButton.hoverSprite = spriteNameArray[0];
                        imageButton.pressedSprite = spriteNameArray[0].Insert(spriteNameArray[0].Length - 3, "_Down");
                    }
                    else
                    {
                        sprite.spriteName = spriteNameArray[0];
                    }
                }
            }
            else
            {
                SetState(true);
            }
        }
        // Applies the chosen names once, after the loop.
        if (imageButton)
        {
            imageButton.UpdateSprite();
        }
    }

}
