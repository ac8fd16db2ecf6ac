/*
 * Unlocks a level-select button when a saved flag says its level is open and the game is not the
 * free version.
 */
using UnityEngine;
/// <summary>
/// Sprite button.
/// </summary>
public class WishingWellButton : MonoBehaviour
{
    UIImageButton imageButton;
    UIButtonSound buttonSound;

    public bool locked = true;
    public MainMenuManager mainMenuManager;
    public int lastLevelID;

    void Awake()
    {
        if (!imageButton)
        {
            imageButton = GetComponent<UIImageButton>();
        }
        if (!buttonSound)
        {
            buttonSound = GetComponent<UIButtonSound>();
        }

        // The free version always starts locked.
        if (GameManager.FreeVersion)
        {
            locked = true;
        }
    }

    void OnClick()
    {
        // Loads scene 2 and records the same offset level ID that OnEnable checks in
        // GameManager.loadedLevelID.
        if (mainMenuManager && !locked && !GameManager.FreeVersion)
        {
            LoadingScreen.Load();
            mainMenuManager.LoadLevel(2);
            GameManager.loadedLevelID = lastLevelID + WorldButton.WorldOffset;
        }
    }

    void OnEnable()
    {
        // The key combines lastLevelID with WorldButton.WorldOffset, so ID 5 with offset 10 reads
        // Level_15_unlocked, and a value of 1 or more unlocks. Locked buttons ignore input and are
        // tinted 45% grey.
        if (IOSDocumentPrefs.GetInt("Level_" + (lastLevelID + WorldButton.WorldOffset).ToString() + "_unlocked", 0) >= 1 && !GameManager.FreeVersion)
        {
            locked = false;
            imageButton.ignoreInput = false;
            buttonSound.ignoreInput = false;
            imageButton.target.color = new Color(1, 1, 1, 1);
        }
        else
        {
            imageButton.ignoreInput = true;
            imageButton.target.color = new Color(.45f, .45f, .45f, 1);
            buttonSound.ignoreInput = true;
        }
    }
}
