/*
 * Hides every panel in panelArray while this reminder shows, then deactivates the reminder after
 * two seconds; OnDisable turns the panels back on.
 */
using UnityEngine;
using System.Collections;

public class StoreButtonReminder : MonoBehaviour {
	public UISprite uiSprite;
	public UILabel uiLabel;
	public UIPanel[] panelArray;
	public int minValue =25;

	void OnEnable()
	{
		foreach(UIPanel panel in panelArray)
		{
			panel.enabled = false;
		}
		StartCoroutine("ClearScreen");
	}
	void OnDisable()
	{
		foreach(UIPanel panel in panelArray)
		{
			panel.enabled = true;
		}
	}
	IEnumerator ClearScreen()
	{
		yield return new WaitForSeconds(2.0f);
		this.gameObject.SetActiveRecursively(false);
		foreach(UIPanel panel in panelArray)
		{
			panel.enabled = true;
		}

	}
}
