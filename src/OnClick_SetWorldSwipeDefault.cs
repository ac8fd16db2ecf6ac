/*
 * On click, writes ID into the static WorldSwipeController.DefaultObject, which all instances
 * share.
 */
using UnityEngine;

public class OnClick_SetWorldSwipeDefault : MonoBehaviour {
	public int ID;
	
	void OnClick()
	{
		WorldSwipeController.DefaultObject = this.ID;
	}
}
