/*
 * On click, opens the callback chosen by state: more games, privacy, terms, support, splash,
 * rating or tell-a-friend. A value outside the enum does nothing.
 */
using UnityEngine;

public class OnClickTriggerBFGCallback : MonoBehaviour {
	public enum Callback {MoreGames, Privacy, Terms, Support, ISplash, Rate, TellAFriend};
	public Callback state;
	void OnClick()
	{
		switch(state)
		{
		case Callback.MoreGames:
			BigFishCallbacks.ShowMoreGames();
			break;
		case Callback.Privacy:
			BigFishCallbacks.ShowPrivacy();
			break;
		case Callback.Terms:
			BigFishCallbacks.ShowTerms();
			break;
		case Callback.Support:
			BigFishCallbacks.ShowSupport();
			break;
		case Callback.ISplash:
			BigFishCallbacks.ShowISplash();
			break;
		case Callback.Rate:
			BigFishCallbacks.RateApp();
			break;
		case Callback.TellAFriend:
			BigFishCallbacks.TellAFriend();
			break;
		}
	}
}
