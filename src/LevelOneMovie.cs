using UnityEngine;

public class LevelOneMovie : MonoBehaviour {
	

	//You can set your own movie if need be.
	public string VideoName = "introComic.mp4";
	public int LevelID = 0;
	public GameObject DisableTarget;
	
	//Plays a movie in unity.
	public void PlayMovie() {
		
		//Prevent the user from going to the main menu.
		DisableTarget.SetActiveRecursively(false);
		
		//Streams file from Streaming Assets folder.
		Handheld.PlayFullScreenMovie(VideoName, Color.black, FullScreenMovieControlMode.CancelOnInput);
		
		KQSceneManager.LoadScene(LevelID);

	}
}
