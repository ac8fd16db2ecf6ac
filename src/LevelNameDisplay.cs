/*
 * Sets the UILocalize prefix and key that show the current level's name, built from the world of
 * the level type, the level number and the second part of GameManager.Instance.splitString. It
 * runs on enable and on every LevelStart event.
 */
using UnityEngine;

[RequireComponent(typeof(UILocalize))]
public class LevelNameDisplay : MonoBehaviour {
    
    string key;
    string tempKey;
    string prefix;
    UILocalize localization;
    
    void OnEnable(){
        if(!localization){
            localization = this.GetComponent<UILocalize>();   
        }
        if(GameManager.Instance){
            UpdateLevelName(GameManager.Instance.levelType);
        }
        EventPublisher.LevelStart += LevelStartEventHandler;
    }
    
    void OnDisable(){
        EventPublisher.LevelStart -= LevelStartEventHandler;
    }
    
    void LevelStartEventHandler(object sender, LevelStartEventArgs e){
        UpdateLevelName(e.levelType);
    }
    
    /// <summary>
    /// The level number is the loaded ID minus WorldButton.WorldOffset, and each level type picks a
    /// key stem and world prefix. Example: Ice, number 7 and splitString[1] "Frozen Hall" give
    /// prefix "3.7 " and key "IceCaves_Frozen_Hall".
    /// </summary>
    void UpdateLevelName(LevelType levelType){
        int levelNumber = KQSceneManager.LoadedLevelID - WorldButton.WorldOffset;
        switch(levelType){
            case LevelType.Box:
                key = "Grasslands_";
                prefix = "1.";
            break;
            case LevelType.Light:
                key = "Desert_";
                prefix = "2.";
            break;
            case LevelType.Ice:
                key = "IceCaves_";
                prefix = "3.";
            break;
            case LevelType.Wind:
                key = "Forest_";
                prefix = "4.";
            break;
            case LevelType.PushableMirror:
                key = "Lava_";
                prefix = "5.";
            break;
            // Bonus levels get no number prefix.
            case LevelType.Bonus:
                key = "Bonus_";
                prefix = string.Empty;
                levelNumber -= 82;
                levelNumber += WorldButton.WorldOffset;
            break;
            case LevelType.Sample:
                key = "Sample_";
                prefix = "1.";
            break;
        }
        
        tempKey = GameManager.Instance.splitString[1].ToString();
        key += tempKey.Replace(" ","_");
        
        if(levelType != LevelType.Bonus){
            prefix += levelNumber + " ";
        }
        localization.prefix = prefix;
        localization.key = key;
        // The text is refreshed right away only when a Localization instance exists.
        if(Localization.instance){
            localization.OnLocalize(Localization.instance);
        }
    }
}
