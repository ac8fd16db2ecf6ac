/*
 * Serializable data for achievements: each entry holds a key, value, prefab and the conditions it
 * needs.
 */
using UnityEngine;

[System.Serializable]
public class AchievementKVPair {
	public string Key;
	public int Value;
	public GameObject prefab;

	public AchievementCondition[] conditionsArray;	
	
	public int requiredValue = 1;
}

[System.Serializable]
public class AchievementCondition {
	public string Key;
	public int Value;
	public int requiredValue = 1;
}

/// <summary>
/// Sets up one achievement row on each enable: the trophy sprite shows whether the achievement
/// named by this object is held, and the label shows a readable form of that name.
/// </summary>
public class AchievementChecker : MonoBehaviour
{
	UILabel label;
	UISprite sprite;
	UISprite background;
	string achievementName;
	public bool fade;
	public UIAtlas gameplayAtlas;
	string collectedSprite = "KQ_HUD_trophyYes_00";
	string notCollectedSprite = "KQ_HUD_trophyNo_00";
	public bool removeNumber = true;
	Vector3 collectedScale = new Vector3(210,155,1);
	Vector3 notCollectedScale = new Vector3(146.2f,131.7f,1);
	
	void OnEnable()
	{
		// find label (if not already found)
		if(label == null)
		{
			label = transform.Find("Label").GetComponent<UILabel>();
		}
		
		// The object name becomes the lookup key, e.g. "3 KQ.Use_an_Item(Clone)" loses everything
		// through its first space, then "(Clone)", giving "KQ.Use_an_Item".
		achievementName = transform.name;
		if(removeNumber) RemoveNumber();
		achievementName = achievementName.Replace("(Clone)",string.Empty);

		
		// find sprite (if not already found)
		if(sprite == null)
		{
			sprite = transform.Find("Achievement sprite").GetComponent<UISprite>();
		}
		
		// Only above a loaded level ID of 2, and only when an atlas is assigned, do the trophy
		// sprite and its box background draw from gameplayAtlas.
		if(KQSceneManager.LoadedLevelID > 2 && gameplayAtlas != null)
		{
			sprite.atlas = gameplayAtlas;
			
			transform.Find("Sprite (KQ_HUD_paleBoxLarge_00)").GetComponent<UISprite>().atlas = gameplayAtlas;
		}

		// if achievement is collected -> tick
		if(AchievementManager.GetAchievement(achievementName) == true)
		{
			sprite.spriteName = collectedSprite;
			sprite.transform.localScale = collectedScale;
		}
		
		else// if not -> cross
		{
			sprite.spriteName = notCollectedSprite;
			sprite.transform.localScale = notCollectedScale;
		}
		
		// These run after the lookup because table keys keep the "KQ." prefix and underscores; the
		// label then reads e.g. "Use an Item".
		RemoveGameID();
		ReplaceSpaces();
		label.text = achievementName;
	}
	
	void RemoveNumber()
	{
		// Drops one leading character per call and recurses until a space is at the front, then
		// drops that space too, so "12 Name" becomes "Name".
		achievementName = achievementName.Remove(0,1);

		if(!achievementName.StartsWith(" "))
		{
			RemoveNumber();
		}
		else
		{
			achievementName = achievementName.Remove(0,1);
		}
	}
	
	void RemoveGameID()
	{
		achievementName = achievementName.Replace("KQ.",string.Empty);
	}
	
	void ReplaceSpaces()
	{
		achievementName = achievementName.Replace("_"," ");
	}

}
