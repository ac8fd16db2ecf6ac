/*
 * Shows three earned or empty stars (time, path, item) for a level. The level comes from the
 * LevelButton on the parent or, without one, is the loaded level, and each star's state is read as
 * a string from prefs.
 */
using UnityEngine;

public class LevelStarCounter : MonoBehaviour {
    
    public LevelButton levelButton;
    public UISprite[] starSpriteArray = new UISprite[3];
    private string[] starNameArray = {
        "Time Star",
        "Path Star",
        "Item Star"
    };
    public string[] starSpriteNameArray = {
        "KQ_HUD_fullStar_00",
        "KQ_HUD_emptyStar_00"
    };
    
    void Update(){
        
    }
    
    void OnEnable(){
        if(!levelButton){
            levelButton = this.transform.parent.GetComponent<LevelButton>();
        }
        // Unassigned sprites are looked up by child name in starNameArray order; a missing child
        // leaves its entry null, and it is skipped below.
        for(int i = 0; i < starSpriteArray.Length; i++){
            if(starSpriteArray[i] == null){
                Transform tempObj = this.transform.Find(starNameArray[i]);
                if(tempObj){
                    starSpriteArray[i] = tempObj.gameObject.GetComponent<UISprite>();
                }
            }
        }
        for(int i = 0;i < starSpriteArray.Length; i++){
            if(starSpriteArray[i] != null){
                bool hasStar;
                if(levelButton){
                    // The key is "<levelID>_<starIndex>", and level buttons add
                    // WorldButton.WorldOffset: levelID 5 with offset 20 reads "25_1" for the path
                    // star. Text that does not parse as a bool gives false, so the star shows
                    // empty.
                    bool.TryParse(IOSDocumentPrefs.GetString((levelButton.levelID + WorldButton.WorldOffset) + "_" + i,string.Empty), out hasStar);
                }
                else{
                    bool.TryParse(IOSDocumentPrefs.GetString(KQSceneManager.LoadedLevelID + "_" + i,string.Empty), out hasStar);
                }
                if(hasStar == true){
                    starSpriteArray[i].spriteName = starSpriteNameArray[0];
                }
                else{
                    starSpriteArray[i].spriteName = starSpriteNameArray[1];
                }
            }
        }
    }
}
