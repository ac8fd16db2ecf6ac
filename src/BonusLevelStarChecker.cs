/*
 * Each time the object is enabled, shows a bonus level's done or not-done sprite, using the stored
 * value for levelID followed by "_1"; slot 0 of both arrays means done, slot 1 means not done.
 */
using UnityEngine;

public class BonusLevelStarChecker : MonoBehaviour 
{
	UISprite sprite;
	public int levelID;
	
	public string[] spriteNameArray = new string[]
	{
		/*0*/"KQ_HUD_fullStar_00",
		/*1*/"KQ_HUD_question_00"
	};
	
	public UIAtlas[] atlasArray;
	
	void OnEnable()
	{
		if (!sprite)
			sprite = GetComponent<UISprite>();
		
		// if bonus level done
		if ( IOSDocumentPrefs.GetString(levelID + "_" + 1, string.Empty) == "true")
		{
			// The atlas is swapped only when that slot exists and is set; otherwise the sprite
			// keeps its current atlas.
			if (atlasArray.Length > 0 && atlasArray[0])
				sprite.atlas = atlasArray[0];
			
			sprite.spriteName = spriteNameArray[0];
			sprite.transform.localScale = new Vector3(24,24,1);
			// Refreshes the sprite after its atlas, name and scale change.
			sprite.OnUpdate();

		}
		else // show question
		{
			if (atlasArray.Length > 1 && atlasArray[1])
				sprite.atlas = atlasArray[1];
			
			sprite.spriteName = spriteNameArray[1];
			sprite.transform.localScale = new Vector3(24,24,1);
			sprite.OnUpdate();
		}
	}
	
	void Update () 
	{

	}
	

}
