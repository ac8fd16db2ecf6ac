/*
 * On every enable, calls the reporting method named by Method, passing Arguments unless it is
 * empty.
 */
using UnityEngine;

public class OnEnable_AndroidGameReporting : MonoBehaviour {
	
	public string Method;
	public string Arguments;
	
	private void OnEnable()
	{
		if (this.Arguments == string.Empty)
			AndroidGameReporting.sharedInstance.Call(this.Method);
		else
			AndroidGameReporting.Call(this.Method, this.Arguments);
	}
}
