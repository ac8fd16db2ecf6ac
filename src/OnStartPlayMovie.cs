/*
 * Plays VideoName full screen, cancellable by input, then loads the menu scene with StartState set
 * to Credits, so the menu opens on the credits panel.
 */
using UnityEngine;

public class OnStartPlayMovie : MonoBehaviour {

	public string VideoName = string.Empty;
	
	// Use this for initialization
	void Start () {
		Debug.Log("Atempting to play movie...");
		Handheld.PlayFullScreenMovie(VideoName, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.None);
		
		MainMenuManager.StartState = MenuState.Credits;
        KQSceneManager.LoadScene("MainMenu_ngui");
	}
}
