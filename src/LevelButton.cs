/*
 * Shows one level slot with its number and a locked or unlocked sprite, and loads that level on
 * click. CheckLock picks the state on enable and whenever the cheat event fires. It reads the
 * saved unlock flag for the level's global number, which is levelID plus WorldButton.WorldOffset,
 * and then calls Lock or Unlock. OnClick loads only when lockLevel is false, through
 * MainMenuManager if that object exists and through KQSceneManager otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(UIImageButton))]
public class LevelButton : MonoBehaviour
{
    public int levelID = 1;
    public string numberSpriteObjectName = "Label";
    public bool isFirstLevel;
    public bool playableInFreeVersion;

    private UILabel label;
    private UIImageButton imageButton;

    private string unlockedButtonSprite = "KQ_HUD_purpleCircleSmall_00";
    private string lockedButtonSprite = "KQ_HUD_locked_00";
    public bool lockLevel = true;

    public static bool UnlockAll = false;

    void OnEnable()
    {
        // Removed again in OnDisable, so only enabled buttons re-check their lock when the cheat
        // event fires.
        EventPublisher.CheatEvent += CheckLock;
        if (!imageButton)
        {
            imageButton = GetComponent<UIImageButton>();
        }

        if (!label)
        {
            label = transform.Find(numberSpriteObjectName).GetComponent<UILabel>();
        }

        if (label)
        {
            label.text = levelID.ToString();
        }

        if (levelID == 1)
        {
            isFirstLevel = true;
        }

        CheckLock();
    }

    void OnDisable()
    {
        EventPublisher.CheatEvent -= CheckLock;
    }

    void OnClick()
    {
        // In the free version, levels 9 and up in world 1 show an unlock message instead of
        // loading, whatever their lock state.
        if (GlobalSettings.FreeVersion && levelID >= 9 && WorldButton.WorldID == 1)
        {
            GameObject.Find("MessageCenter").GetComponent<MessageCenter>().DisplayMessage("MainMenu_UnlockGame");
        }
        else if(!lockLevel)
        {
            int id = levelID + WorldButton.WorldOffset;

            // For example, with a world offset of 10, level 3 gives id 13 and selectedLevel 12.
            DR.selectedLevel = id - 1; //DR index is based on level index 0000. This prefab is using naming convention 1000

            LoadingScreen.Load();

            GameObject mainMenuManager = GameObject.Find("MainMenuManager");
            if(mainMenuManager == true)
            {
                mainMenuManager.GetComponent<MainMenuManager>().LoadLevel(id);
                return;
            }

            else
            {
                Debug.Log(id);
                KQSceneManager.LoadScene(id);
                return;
            }

        }
    }

    /// <summary>
    /// Checks to see if the level needs to be locked or unlocked.
    /// </summary>
    private void CheckLock()
    {
        // The free-version lock wins. Otherwise a level opens if its saved key is above zero (for
        // example "Level_2_unlocked" for level 2 with offset 0), if UnlockAll is set, if it is
        // level 1, or if the world ID is above 5.
        if(GameManager.FreeVersion && !playableInFreeVersion)
        {
            Lock();
        }

        else if (IOSDocumentPrefs.GetInt("Level_" + (levelID + WorldButton.WorldOffset) + "_unlocked", 0) > 0 || UnlockAll || isFirstLevel || WorldButton.WorldID > 5)
        {
            Unlock();
        }
        else
        {
            Lock();
        }
    }

    /// <summary>
    /// Locks the level
    /// </summary>
    public void Lock()
    {
        lockLevel = true;

        imageButton.normalSprite = lockedButtonSprite;
        imageButton.hoverSprite = lockedButtonSprite;
        // Builds the pressed sprite by inserting "_Down" three characters from the end, so
        // "KQ_HUD_locked_00" becomes "KQ_HUD_locked_Down_00".
        imageButton.pressedSprite = lockedButtonSprite.Insert(lockedButtonSprite.Length - 3, "_Down");

        label.gameObject.active = false;

        imageButton.UpdateSprite();
        
        GetComponent<UIButtonSound>().ignoreInput = true;
    }

    /// <summary>
    /// Unlocks the level
    /// </summary>
    public void Unlock()
    {
        // Re-checks the free-version rule so that a direct Unlock call can't open a level that
        // CheckLock would lock.
        if (GameManager.FreeVersion && !playableInFreeVersion)
        {
            Lock();
            return;
        }

        lockLevel = false;

        imageButton.normalSprite = unlockedButtonSprite;
        imageButton.hoverSprite = unlockedButtonSprite;
        imageButton.pressedSprite = unlockedButtonSprite.Insert(unlockedButtonSprite.Length - 3, "_Down");
        label.gameObject.active = true;

        imageButton.UpdateSprite();
        GetComponent<UIButtonSound>().ignoreInput = false;
    }
}
