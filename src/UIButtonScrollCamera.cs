/*
 * A click asks SwipeController to pan to object id, passing 8.
 */
using UnityEngine;

public class UIButtonScrollCamera : MonoBehaviour
{
	
	public int 					id;
	public WorldSwipeController SwipeController;
	
	void OnClick()
	{
		Debug.Log("warg");
		SwipeController.PanToObject( id, 8 );
	}
}
