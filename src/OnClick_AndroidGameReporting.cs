/*
 * On click, calls the reporting method named by Method, passing Arguments only when it is not the
 * empty string.
 */
using UnityEngine;

public class OnClick_AndroidGameReporting : MonoBehaviour {
	
	public string Method;
	public string Arguments;
	
	private void OnClick()
	{
		if (this.Arguments == string.Empty)
			AndroidGameReporting.sharedInstance.Call(this.Method);
		else
			AndroidGameReporting.Call(this.Method, this.Arguments);
	}
}
