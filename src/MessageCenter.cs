/*
 * Shows a localized message: sets the label's key, re-localizes the label, then activates this
 * panel.
 */
using UnityEngine;

public class MessageCenter : MonoBehaviour {
	
	public UILocalize LabelLocalization;
	
	public void DisplayMessage(string Key)
	{
		this.LabelLocalization.key = Key;
		this.LabelLocalization.Localize();
		
		this.gameObject.SetActiveRecursively(true);
	}
}
