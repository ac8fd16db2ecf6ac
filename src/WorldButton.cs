/*
 * Decides whether a world-select button is playable and sets its visuals and input to match. On
 * enable it subscribes CheckLock to the cheat event, then either unlocks at once or runs
 * CheckLock. CheckLock unlocks when UnlockAll or a saved per-world flag is set, locks in the free
 * version, and otherwise compares the player's total stars with that world's threshold. Unlock
 * saves the flag, so once a world is unlocked it stays unlocked on later checks. Clicking an
 * unlocked button copies its values into the static WorldOffset and WorldID.
 */
using UnityEngine;

[RequireComponent(typeof(UIImageButton))]
public class WorldButton : MonoBehaviour {
    public static int WorldOffset = 0;
    public static int WorldID = 0;
    public int worldOffset = 0;
    public int worldID = 1;
    public bool lockLevel = true;
    public bool startUnlocked = false;
    public static bool UnlockAll = false;

    UIButtonActivateObject buttonActivator;

    //UI Object
    public GameObject starCounter;
    public GameObject lockedMessage;
    public GameObject unlockButton;
    public UISprite background;
    public UISprite lockIcon;
    public UILabel label;

    UIButtonActivateObject activationScript;

    public string spriteName;

    void OnEnable()
    {
        EventPublisher.CheatEvent += new EventPublisher.CheatEventHandler(CheckLock);
        
        if (!activationScript)
        {
            activationScript = this.GetComponent<UIButtonActivateObject>();
        }

        // Remembers the background sprite of the unlocked state the first time, so Unlock can
        // restore it; Lock never changes the background.
        if (spriteName == string.Empty && background)
        {
            spriteName = background.spriteName;
        }

        if (startUnlocked)
        {
            Unlock();
        }
        else
        {
            CheckLock();
        }
    }
    void OnDisable()
    {
        EventPublisher.CheatEvent -= new EventPublisher.CheatEventHandler(CheckLock);
    }
    public void BuyUnlock()
    {
    }
    public void CheckLock()
    {
        Debug.Log("testing");
        // worldID is one-based, so worldID - 1 must be a valid index into DR.WorldUnlockValues;
        // out of range, the button is simply unlocked. Example: worldID 3 uses LevelType value 2
        // and threshold WorldUnlockValues[2].
        if (worldID - 1 < DR.WorldUnlockValues.Length && worldID - 1 >= 0)
        {
            LevelType levelType = (LevelType)(worldID - 1);
            if(UnlockAll || IOSDocumentPrefs.GetInt(levelType.ToString() + "_unlocked", 0) >= 1)
            {
                Unlock();
            }
            else if (GameManager.FreeVersion)
            {
                Lock();
            }
			else if (worldID == 1 || DR.TotalCollectedStars >= DR.WorldUnlockValues[worldID - 1])
            {
                
                // Reached only outside the free version: world 1 needs no stars, and other worlds
                // open once TotalCollectedStars reaches their threshold, so 30 stars against a
                // threshold of 30 unlocks.
                Unlock();
            }
            else
            {
                Lock();
            }
        }
        else
        {
            Unlock();
        }
    }

    public void Unlock()
    {
        Debug.Log(((LevelType)(worldID - 1)).ToString() + "_unlocked");
        lockLevel = false;
        // activationScript must be present, because it is read without a null check.
        activationScript.ignoreClick = false;

        if (lockedMessage)
        {
            lockedMessage.SetActiveRecursively(false);
        }

        if (starCounter)
        {
            starCounter.SetActiveRecursively(true);
        }

        if (background)
        {
            background.spriteName = spriteName;
        }

        if (unlockButton)
        {
            unlockButton.SetActiveRecursively(false);
        }

        if (lockIcon)
        {
            lockIcon.enabled = false;
        }
        // A UIButtonSound component must be on the same object.
        GetComponent<UIButtonSound>().ignoreInput = false;

        LevelType levelType = (LevelType)(worldID - 1);
        // Because the flag is saved, the first branch of CheckLock passes from now on, even when
        // the star count or the free version would lock the world.
        IOSDocumentPrefs.SetInt(levelType.ToString() + "_unlocked", 1);
        Debug.Log("UNLOCKED");
    }

	


    public void Lock()
    {
        
        
        lockLevel = true;
        activationScript.ignoreClick = true;

        if (lockedMessage)
        {
            lockedMessage.active = true;
        }

        if (starCounter)
        {
            starCounter.SetActiveRecursively(false);
        }


        if (lockIcon)
        {
            lockIcon.enabled = true;
        }

        if (unlockButton)
        {
            unlockButton.SetActiveRecursively(true);
        }

        GetComponent<UIButtonSound>().ignoreInput = true;

    }
    void OnClick()
    {
        if (!lockLevel || UnlockAll)
        {
            // Stores the inspector offset plus 2, so a worldOffset of 5 becomes WorldOffset 7.
            WorldOffset = worldOffset + 2;
            WorldID = worldID;
        }
    }
}
