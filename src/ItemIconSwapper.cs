/*
 * Shows an item's icon and count, where each ItemType value is one above its index in
 * spriteNameArray and DR.Inventory; DR data is reloaded before every count check.
 */
using UnityEngine;

public class ItemIconSwapper : MonoBehaviour {
    
    public string[] spriteNameArray;
    int index;
    public UISprite uiSprite;
    public UILabel uiLabel;
    public GameObject container;
    
    void OnEnable(){
        if(!uiSprite){
            uiSprite = this.GetComponent<UISprite>();   
        }
        if(!uiLabel){
            uiLabel = this.GetComponent<UILabel>();   
        }
        DR.Load();
        UpdateCounter();
    }
    
    /// <summary>
    /// ItemType 0 leaves the sprite unchanged; a value of 3 uses spriteNameArray[2] and
    /// DR.Inventory[2].
    /// </summary>
    public void ChangeIcon(ItemType itemType){
        index = (int)itemType;
        if(index >= 1){
            uiSprite.spriteName = spriteNameArray[index - 1];
            uiSprite.OnUpdate();
            UpdateCounter();
        }
    }
    
    /// <summary>
    /// The icon hides when no item is chosen or the count is zero. The count container shows only
    /// above one, so a single item shows as an icon alone. The null checks in the else branch let
    /// this run before references are assigned.
    /// </summary>
    public void UpdateCounter(){
        DR.Load();
        if(index - 1 >= 0 && DR.Inventory[index - 1] > 0){
            uiSprite.enabled = true;
            container.SetActiveRecursively(DR.Inventory[index - 1] > 1);
            uiLabel.text = DR.Inventory[index - 1].ToString();
            uiLabel.OnUpdate();
        }
        else{
            if(uiSprite){
                uiSprite.enabled = false;
            }
            if(container){
                container.SetActiveRecursively(false);
            }
        }
    }
}
