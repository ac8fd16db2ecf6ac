/*
 * Wipes all saved progress in IOSDocumentPrefs while carrying over costumes, coins, inventory,
 * audio settings, the first-start flag and a completed rating. It reads those values first, calls
 * DeleteAll and writes them back. It then reloads audio, DR and achievements, swaps the configured
 * objects on and off, and broadcasts Refresh so the visible UI redraws.
 */
using UnityEngine;

public class ResetStoryButton : MonoBehaviour
{
    public bool isEnabled = false;

    public GameObject[] objectToActivateArray;
    public GameObject[] objectToDeactivateArray;

    void OnEnable()
    {
        isEnabled = true;
    }

    void OnDisable()
    {
        isEnabled = false;
    }

	void Start()
	{
		Debug.Log("the deleting object is: " + gameObject.name);
	}

	void OnClick()
    {
        // Clicks are ignored while the component is disabled, since isEnabled follows OnEnable and
        // OnDisable.
        if (isEnabled)
        {
            // Raised for the whole reset and lowered only after the stores have reloaded.
            AchievementManager.SupressMessages = true;

			// Any important values that are not erased should be stored HERE *before we erase anything!*
			var ownedCos = KaiaCostumeSwap.OwnedCostumes;
			var wearing = KaiaCostumeSwap.ActiveCostume;
			var cash = DR.PlayerCoins;
			var inventory = DR.Inventory;
			
			var rated = IOSDocumentPrefs.GetInt("HasRatedGame",(int)RateTier.NotRated);

			string music = IOSDocumentPrefs.GetString("Music", "true");
			float musicVol = IOSDocumentPrefs.GetFloat("MusicVolume", 0.5f);
			string sfx = IOSDocumentPrefs.GetString("SFX", "true");
			float sfxVol = IOSDocumentPrefs.GetFloat("SFXVolume", 0.5f);

			var hasStartQuest = IOSDocumentPrefs.GetBool("FirstStart", false);

            Debug.Log("DELETING " + gameObject.name);
            // Everything that must survive has to be read above this call. Only a HaveRated rating
            // is written back; other rating tiers stay deleted.
            IOSDocumentPrefs.DeleteAll();

            // Re-assign keys that were meant to be preserved.
			if(rated == (int)RateTier.HaveRated)
				IOSDocumentPrefs.SetInt("HasRatedGame", (int)RateTier.HaveRated);

			KaiaCostumeSwap.OwnedCostumes = ownedCos;
			KaiaCostumeSwap.ActiveCostume = wearing;
			DR.PlayerCoins = cash;
			DR.Inventory = inventory;
		
			IOSDocumentPrefs.SetString("Music",music);
			IOSDocumentPrefs.SetFloat("MusicVolume",musicVol);
			IOSDocumentPrefs.SetString("SFX",sfx);
			IOSDocumentPrefs.SetFloat("SFXVolume",sfxVol);

			IOSDocumentPrefs.SetBool("FirstStart",hasStartQuest);

			// The audio reload comes after the Music and SFX keys are written back. Without an
			// AudioManager, only a warning is logged.
			if (AudioManager.Instance != null)
			{
				AudioManager.Instance.Load();
				AudioManager.Instance.TogglePlayMusic();
			}
			else
				Debug.LogWarning("AudioManager is null on Story reset!");

			DR.Load();
			AchievementManager.Load();

            AchievementManager.SupressMessages = false;
            
            foreach(GameObject go in objectToActivateArray)
            {
                go.SetActiveRecursively(true);
            }
            
            foreach (GameObject go in objectToDeactivateArray)
            {
                go.SetActiveRecursively(false);
                
                if(GetComponentsInChildren<UISprite>() != null)
                    go.BroadcastMessage("Refresh", SendMessageOptions.DontRequireReceiver);
            }

        NGUITools.Broadcast("Refresh");
        }
    }
}
