/*
 * On enable, shows the Java entry class's static app_ver string in this object's UILabel.
 */
using UnityEngine;

public class OnEnable_GetVersionNumber : MonoBehaviour {
	
	private void OnEnable()
	{
		using(AndroidJavaClass kqMain = new AndroidJavaClass("com.obnozo.kaiasquest.KQEntryPoint"))
			this.GetComponent<UILabel>().text = kqMain.GetStatic<string>("app_ver");
	}
}
