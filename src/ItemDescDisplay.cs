/*
 * Shows a description popup for an item until that item has been used once. CheckDescription
 * filters by slot id and by the "<ItemType>_used" pref that InGameHUD writes on use.
 * ShowDescription builds the popup from a prefab and passes it to WindowManager.
 */
using UnityEngine;

public class ItemDescDisplay : MonoBehaviour {
    
    public GameObject GenericItemDesc;
    GameObject instance;
    GameObject placeHolder;
    public bool isDisplaying;

    /// <summary>
    /// Indexed by the same slot id as InGameHUD.itemTypes, so its order must match that array;
    /// iconNames follows the same order.
    /// </summary>
    private string[] itemTitles = 
    {
        "Shovel_Name",
        "GShovel_Name",
        "Bomb_Name",
        "Torch_Name",
        "GemFinder_Name",
        "ExtraPath_Name",
        "QuickPath_Name",
        "PuppyPath_Name",
        "PerfectPath_Name"
    };
    
    private string[] iconNames =
    {
        "KQ_HUD_shovel_00",
        "KQ_HUD_shovelGold_00",
        "KQ_HUD_bomb_00",
        "KQ_HUD_torch_00",
        "KQ_HUD_gemFinder_00",
        "KQ_HUD_path1_00",
        "KQ_HUD_pathSpeed_00",
        "KQ_HUD_puppyPath_00",
        "KQ_HUD_optimumPath_00"
    };
    
    /// <summary>
    /// Slot 0 never gets a description, and neither does any item whose "_used" key exists.
    /// </summary>
    public void CheckDescription(int id){
        if(id != 0){
            if(IOSDocumentPrefs.HasKey(InGameHUD.itemTypes[id].ToString() + "_used")){
                return;
            }
            ShowDescription(id);
        }
    }
    
    /// <summary>
    /// Sets the title from itemTitles, the description key "Reminder_&lt;ItemType&gt;" and the
    /// icon, then parents the popup here at z −5 and unit scale and leaves it inactive. If a
    /// WindowManager exists, its current window is removed and the popup is added to its list.
    /// </summary>
    public void ShowDescription(int id){
        instance = Instantiate(GenericItemDesc) as GameObject;
        instance.transform.Find("Title").GetComponent<UILocalize>().key = itemTitles[id];
        instance.transform.Find("Title").GetComponent<UILocalize>().Localize();
        instance.transform.Find("Description").GetComponent<UILocalize>().key = "Reminder_" + InGameHUD.itemTypes[id].ToString();
        instance.transform.Find("Description").GetComponent<UILocalize>().Localize();
        instance.transform.Find("Icon/Sprite").GetComponent<UISprite>().spriteName = iconNames[id];
        instance.transform.parent = this.transform;
        instance.transform.localPosition = new Vector3(0,0,-5);
        instance.transform.localScale = Vector3.one;
        instance.gameObject.active = false;
        
        if(WindowManager.Instance){
            WindowManager.RemoveCurrentWindow();
            WindowManager.AddToList(instance.GetComponent<UIPanel>(), 4.0f, false);
        }
    }
}
