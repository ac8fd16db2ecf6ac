/*
 * Holds main menu state: audio flags, coin and gem totals from prefs, and the level offset of the
 * chosen world. Start loads the settings and ChangeMenu sets the offset of the chosen world.
 * Update keeps the music playing or stopped to match its flag and saves the audio settings while a
 * level is loading.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
    
    public Texture2D logo;
    public Texture2D demo;
    
    public Texture2D bg;
    
    public Texture2D coins;
    
    public GUISkin skin;
    
    public GUIStyle musicStyle;
    
    int playerCoins;
    int playerGems;
    public Texture2D[] gemArray = new Texture2D[4];
    
    /// <summary>
    /// First-level offset of each world, read by ChangeMenu; worlds five and six share 60.
    /// </summary>
    public int totalWorldOne = 1;
    public int totalWorldTwo = 19;
    public int totalWorldThree = 36;
    public int totalWorldFour = 49;
    public int totalWorldFive = 60;
    public int totalWorldSix = 60;
    public int totalLevels = 63;
    
    public int originalLevelOffset = 0;
    public int levelOffset = 0;
    
    public bool music = true;
    public bool sfx = true;
    
    public AudioSource myAudioSource;
    
    public bool tempBool = true;
    
    public int currentMenu = 0;
    
    void Start (){
        levelOffset = totalWorldOne;
        originalLevelOffset = totalWorldOne;
        
        // Autorotation is turned off for all four orientations.
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        
        // Save writes the flags as "True" or "False", which TryParse reads back. A missing or
        // unparsable value sets the flag to false, overriding the field default of true.
        bool.TryParse(IOSDocumentPrefs.GetString("Music",string.Empty), out music);
        bool.TryParse(IOSDocumentPrefs.GetString("SFX",string.Empty), out sfx);
        
        playerCoins = IOSDocumentPrefs.GetInt("playerCoins",0);
        playerGems = IOSDocumentPrefs.GetInt("playerGems",0);
        
        bool.TryParse(IOSDocumentPrefs.GetString("SFX",string.Empty), out sfx);
    }
    
    public Texture2D paleButton;
    
    /// <summary>
    /// Switches to menu 2 and sets both offsets, so world 3 gives 36. Values outside 1–6 keep the
    /// previous offsets.
    /// </summary>
    public void ChangeMenu(int world){
        currentMenu = 2;
        
        Debug.Log(world);
        
        switch(world){
            case 1:
                levelOffset = totalWorldOne;
                originalLevelOffset = totalWorldOne;
            break;
            case 2:
                levelOffset = totalWorldTwo;
                originalLevelOffset = totalWorldTwo;
            break;
            case 3:
                levelOffset = totalWorldThree;
                originalLevelOffset = totalWorldThree;
            break;
            case 4:
                levelOffset = totalWorldFour;
                originalLevelOffset = totalWorldFour;
            break;
            case 5:
                levelOffset = totalWorldFive;
                originalLevelOffset = totalWorldFive;
            break;
            case 6:
                levelOffset = totalWorldSix;
                originalLevelOffset = totalWorldSix;
            break;
        }
    }
    
    /// <summary>
    /// Save runs on every frame while Application.isLoadingLevel is true, so the audio settings are
    /// written before the scene changes. The music source is also started or stopped each frame to
    /// match the flag.
    /// </summary>
    void Update(){
        if(Application.isLoadingLevel){
            Save();
            Debug.LogWarning("test");
        }
        if(music == false && myAudioSource.isPlaying){
            myAudioSource.Stop();
        }
        if(music == true && myAudioSource.isPlaying == false){
            myAudioSource.Play();
        }
        if(music == false && myAudioSource.isPlaying == true){
            myAudioSource.Stop();
        }
    }
    
    void Save(){
        Debug.Log("Main Menu -> Save");
        IOSDocumentPrefs.SetString("Music", "" + music);
        IOSDocumentPrefs.SetString("SFX", "" + sfx);
    }
}
