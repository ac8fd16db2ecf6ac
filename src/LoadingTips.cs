/*
 * The tips label of the loading screen: DisplayText shows one of the tips, picked at random, through
 * the label's UILocalize.
 */
using UnityEngine;

public class LoadingTips : MonoBehaviour
{
	public string[] tipKeys = { "LoadingTip_01", "LoadingTip_02", "LoadingTip_03" };

	public void DisplayText()
	{
		UILocalize localize = GetComponent<UILocalize>();
		localize.key = tipKeys[Random.Range(0, tipKeys.Length)];
		localize.Localize();
	}
}
