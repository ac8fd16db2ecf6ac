/*
 * Sets one star sprite on the level-end screen. The star is empty if it was earned for the first
 * time, full if it was earned before or in this run, and empty otherwise.
 */
using UnityEngine;

public class LevelEndStarChecker : MonoBehaviour
{
    UISprite uiSprite;
    public int starID;
    
   /// <summary>
   /// The order here is the reverse of Counter's array: index 0 is empty and index 1 is full.
   /// </summary>
   public string[] spriteNameArray = new string[]
		{
			"KQ_HUD_emptyStar_00",
            "KQ_HUD_fullStar_00"
			
		};

	void OnEnable()
    {
        if(!uiSprite)
        {
            uiSprite = GetComponent<UISprite>();
        }
        // Bonus World Stars, disables all the other stars
        if (GameManager.Instance.levelType == LevelType.Bonus && starID != 1)
        {
            // On bonus levels only star 1 stays active; the code below still sets the sprite on
            // the deactivated stars.
            gameObject.SetActiveRecursively(false);
        }
        if (GameManager.Instance.StarFirstTimeArray[starID])
        {
            uiSprite.spriteName = spriteNameArray[0];
        }
        else if (GameManager.Instance.StarPreviousArray[starID] || GameManager.Instance.StarArray[starID])
        {
            uiSprite.spriteName = spriteNameArray[1];
        }
        else
        {
            uiSprite.spriteName = spriteNameArray[0];
        }
        
    }
}
