/*
 * Makes sure the expansion file is on the device, loads it, then opens the UnlockChecker scene.
 * Awake either starts LoadBytes at once or shows the download screen, where CheckWiFi reveals the
 * download button only when a network connection is reported. StartDownload fetches the file and
 * runs the same LoadBytes coroutine, which polls for the file and returns to the download screen
 * on a load error. Update mirrors the static loader's progress on the bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class KQAssetLoader : MonoBehaviour {
	
	public GameObject LoadingScreen;
	public GameObject DownloadScreen;
	public Transform LoadingBar;
	public GameObject WiFiNotice;
	public GameObject DownloadButton;
	
	string expPath;
	public static WWW wwwLoader;
	
	public void Awake (){
		//check if we have stored the slices package
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		if(mainPath != null){
			Debug.Log("[KQAssetLoader] Expansion file reported as delivered, loading bytes");
			StartCoroutine(LoadBytes());
		}else{
			Debug.Log("[KQAssetLoader] Expansion file does not exist.");
			LoadingScreen.SetActiveRecursively(false);
			DownloadScreen.SetActiveRecursively(true);
			DownloadButton.SetActiveRecursively(false);
			CheckWiFi();
		}
		
	}
	
	public void Update(){
		if(wwwLoader != null){ 
			// Progress runs from 0 to 1, so at 0.4 the bar is scaled to 0.4 along X.
			LoadingBar.localScale = new Vector3(wwwLoader.progress, 1, 1);
		}
	}
	
	public void CheckWiFi(){
		bool result = false;
		using (AndroidJavaClass helper = new AndroidJavaClass ("com.obnozo.kaiasquest.KQEntryPoint")) { //NO CASE SENSITIVE!
			result = helper.CallStatic<bool>("isNetworkConnected");
		}
		
		if(result) {
			WiFiNotice.SetActiveRecursively(false);
			DownloadButton.SetActiveRecursively(true);
		}
	}
	
	public void StartDownload(){
		Debug.Log("[KQAssetLoader] Main Asset Path: " + GooglePlayDownloader.GetMainOBBPath(expPath));
		GooglePlayDownloader.FetchOBB();
		StartCoroutine(LoadBytes());
	}
	
  	IEnumerator LoadBytes(){
		string mainPath;

		//but first we need to wait until it actually downloads.
		do {
			
			// Checks every half second until a main path is reported; even a file already present
			// is checked only after the first wait.
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			Debug.Log("[KQAssetLoader] mainPath == " + mainPath);
			
		} while (mainPath == null);
		
		LoadingScreen.SetActiveRecursively(true);
		DownloadScreen.SetActiveRecursively(false);
		//Load The First Level
		string uri = "file://" + mainPath;
		
        Debug.Log("[KQAssetLoader] Loading: " + uri);
        wwwLoader = WWW.LoadFromCacheOrDownload (uri, 0);
		
		yield return wwwLoader;
		// Restores the same screens as Awake's missing-file branch, so StartDownload can be tried
		// again once CheckWiFi shows the button.
		if (wwwLoader.error != null) {
       		Debug.Log("[KQAssetLoader] www Error: " + wwwLoader.error);
			LoadingScreen.SetActiveRecursively(false);
			DownloadScreen.SetActiveRecursively(true);
			DownloadButton.SetActiveRecursively(false);
			CheckWiFi();
		}else{
			Application.LoadLevelAsync("UnlockChecker");	
		}
   	}
}
