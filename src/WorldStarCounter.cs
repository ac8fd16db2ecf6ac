/*
 * Before the base OnEnable runs, globalVar is loaded from the saved world star count. In the free
 * version, a worldID below 1 reads the sample-world key instead.
 */
using UnityEngine;

public class WorldStarCounter : GlobalCounter
{
	public int worldID = 1;
	
	/// <summary>
    /// NGUI -> UILabel's OnEnable
    /// </summary>
	protected override void OnEnable()
	{
		if(GameManager.FreeVersion && worldID < 1)
		{
			globalVar = IOSDocumentPrefs.GetInt("SampleWorldStars",0);
		}
		else
		{
			globalVar = IOSDocumentPrefs.GetInt("World"+worldID+"Stars",0);			
		}
		base.OnEnable();
	}
}
