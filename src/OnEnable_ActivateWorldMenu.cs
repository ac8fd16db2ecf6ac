/*
 * On enable, opens the world menu (activates its objects) if ActivateWorldMenu was set, and shows the
 * "need more stars" message if NeedMoreStars was set; both flags are cleared.
 */
using UnityEngine;

public class OnEnable_ActivateWorldMenu : UIButtonActivateObject
{
	public static bool ActivateWorldMenu = false;
	public static bool NeedMoreStars = false;

	public GameObject needMoreStarsMessage;

	void OnEnable()
	{
		if (ActivateWorldMenu)
		{
			ActivateWorldMenu = false;
			Activate();
		}
		if (NeedMoreStars)
		{
			NeedMoreStars = false;
			needMoreStarsMessage.SetActiveRecursively(true);
		}
	}
}
