/*
 * When a "Player"-tagged collider enters, it shows the loading screen and loads the scene numbered
 * levelID.
 */
using UnityEngine;

public class OnTriggerEnter_LevelLoad : MonoBehaviour
{
	public int levelID				= 17;
	public string levelName			= string.Empty;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			LoadingScreen.Load ();
			KQSceneManager.LoadScene(levelID);
		}
	}
}
