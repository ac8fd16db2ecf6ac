using UnityEngine;

public class KQSceneManager : MonoBehaviour {
	
	// Public Variables
	static int _LoadedLevelID = 0;
	static string _LastLoadedLevelName;
	public static bool isWishingWell = false;
	static int _LastLoadedLevelID = 0;
	static string _LoadedLevelName = "mainmenu_ngui";
	static bool _IsLoading = false;
	
	public static string LoadedLevelName{ get { return _LoadedLevelName; } }
	
	public static int LoadedLevelID{ get { return _LoadedLevelID; } }
	
	public static string LastLoadedLevelName{ get { return _LastLoadedLevelName; } }
	
	public static int LastLoadedLevelID{ get { return _LastLoadedLevelID; } }
	
	public static bool IsLoading{ get { return _IsLoading; } }
	
	// PRIVATE VARIABLES
	 AsyncOperation LoadOp = null;	
	 static string NextSceneName;
	 static int NextSceneID;
	
	// Use this for initialization
	void Start () {
		Debug.Log("KQSceneManager -> Bootstraping Scene: " + NextSceneName);
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect(System.GC.MaxGeneration,System.GCCollectionMode.Forced);
		
		if(_LoadedLevelID < 83){ //83 and up are the bonus levels, which are not kept as the last scene
			Debug.Log("Setting Last scene");
			_LastLoadedLevelName = _LoadedLevelName;
			_LastLoadedLevelID = _LoadedLevelID;
		}
		_LoadedLevelName = NextSceneName;
		_LoadedLevelID = NextSceneID;
		
		LoadOp = Application.LoadLevelAdditiveAsync(NextSceneName);
		
	}
	
	void Update() {
		if(LoadOp != null){
			if(LoadOp.isDone){
				_IsLoading = false; //Done Loading.
				Debug.Log("KQSceneManager -> Done bootstraping scene");
				if(isWishingWell){
					LoadingScreen.instance.continueButton.SetActiveRecursively(true);
				}else{
					LoadingScreen.UnLoad (); //If its not, just pop off the loading screen
				}
				
				Destroy (this.gameObject); //This is neccessary as we must return back to the bootstrap scene after each load.
			}else{ //Let's not update the scale unless we have to...
				GameObject lBar = GameObject.Find("LoadingBarGraphic");
				if(lBar){
					Debug.Log ("LoadOP: " + LoadOp.progress);
					lBar.transform.localScale = new Vector3(LoadOp.progress, 1, 1);
					Debug.Log ("LoadingBar Scale: " + lBar.transform.localScale);
				}
			}
		}
	}
	
	// If you wish to use something other than an integer ID you must give it as a string.
	public static void LoadScene(string Name){
		NextSceneName = "NotAScene";
		string[] scenes = SceneList.GetScenes();
		for (int i = 0; i <= scenes.Length -1; i++) {
			
            if(scenes[i].ToLower() == Name.ToLower()){
                NextSceneName = Name;
				NextSceneID = i;
                break;
            }
			
        }
		
		 if(NextSceneName ==  "NotAScene"){
            Debug.LogWarning("Can't find scene with name: '" + Name + "'");
            return;
        }
		
		Debug.Log("KQSceneManager -> LoadScene(" + NextSceneName + ")");
		_IsLoading = true;
		Application.LoadLevelAsync("KaiasQuest");
	}
	
	
	public static void LoadScene(int ID){
		if(ID == 0) {LoadScene("MainMenu_ngui"); return; }
		NextSceneName = "NotAScene";
		string[] scenes = SceneList.GetScenes();
		for (int i = 0; i <= scenes.Length -1; i++) {
			
            if(i == ID){
                NextSceneName = scenes[i];
				NextSceneID = i;
                break;
            }
			
        }
		
		 if(NextSceneName ==  "NotAScene"){
            Debug.LogWarning("Can't find scene with id: '" + ID + "'");
            return;
        }
		
		Debug.Log("KQSceneManager -> LoadScene(" + NextSceneName + ")");
		_IsLoading = true;
		Application.LoadLevel("KaiasQuest");
	}
}
