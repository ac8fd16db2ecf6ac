/*
 * Shared snapping state of the world-select menu: the page the camera snaps to and whether a
 * background slide or snap is under way. UIDragSnapCamera keeps the target up to date and cuts a
 * snap short when a button is dragged.
 */
using UnityEngine;

public static class UIBackgroundSnapCamera
{
	public static bool startedSliding = false;
	public static bool isSnapping = false;
	public static Transform snapTarget;

	public static void UpdateSnapTarget(Transform centred)
	{
		snapTarget = centred;
	}
}
