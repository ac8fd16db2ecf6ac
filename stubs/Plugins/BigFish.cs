// Stand-ins for the publisher's ad, branding, rating and reporting SDK (BFGAdController, BigFishCallbacks,
// AndroidGameReporting): each call is logged and does nothing else; no event is ever raised.
#pragma warning disable 67
using System;
using UnityEngine;

public static class BFGAdController
{
	public static void start() { Debug.Log("[BFGAdController] start()"); }
	public static void stop() { Debug.Log("[BFGAdController] stop()"); }
	public static void pause() { Debug.Log("[BFGAdController] pause()"); }
	public static void resume() { Debug.Log("[BFGAdController] resume()"); }
	public static void skip() { Debug.Log("[BFGAdController] skip()"); }
}

public static class BigFishCallbacks
{
	public static event Action OnBrandingComplete;
	public static event Action OnWarmStart;

	public static void ShowMoreGames() { Debug.Log("[BigFishCallbacks] ShowMoreGames()"); }
	public static void ShowPrivacy() { Debug.Log("[BigFishCallbacks] ShowPrivacy()"); }
	public static void ShowTerms() { Debug.Log("[BigFishCallbacks] ShowTerms()"); }
	public static void ShowSupport() { Debug.Log("[BigFishCallbacks] ShowSupport()"); }
	public static void ShowISplash() { Debug.Log("[BigFishCallbacks] ShowISplash()"); }
	public static void RateApp() { Debug.Log("[BigFishCallbacks] RateApp()"); }
	public static void TellAFriend() { Debug.Log("[BigFishCallbacks] TellAFriend()"); }
}

public static class AndroidGameReporting
{
	/// <summary>The reporting object; its calls are logged by the Android bridge stand-in.</summary>
	public static readonly AndroidJavaObject sharedInstance = new AndroidJavaClass("AndroidGameReporting");

	public static void Call(string method, string args) { Debug.Log("[AndroidGameReporting] " + method + "(" + args + ")"); }
}
