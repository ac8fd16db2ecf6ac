/*
 * Deactivates its own object whenever it is enabled while Key exists in IOSDocumentPrefs; without
 * the key it only logs and stays active.
 */
using UnityEngine;

public class OnEnable_DisableIfPPKeyExists : MonoBehaviour {
	public string Key;
	
	private void OnEnable()
	{
		if (IOSDocumentPrefs.HasKey(this.Key))
		{
			Debug.Log(this.gameObject + " is being disabled because key: " + this.Key + " exists in IOSDocumentPrefs");
			this.gameObject.SetActiveRecursively(false);
		}
		else
		{
			Debug.Log(this.gameObject + " is being enabled because key: " + this.Key + " does not exist in IOSDocumentPrefs");
		}
	}
}
