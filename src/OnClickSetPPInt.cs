/*
 * On click, stores Value under Key in IOSDocumentPrefs and logs the change.
 */
using UnityEngine;

public class OnClickSetPPInt : MonoBehaviour {
	public string Key;
	public int Value;
	
	void OnClick()
	{
		Debug.Log("Setting IOSDocumentPrefs Key: " + this.Key + " to " + this.Value);
		IOSDocumentPrefs.SetInt(this.Key, this.Value);
	}
}
