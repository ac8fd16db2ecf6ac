/*
 * Keeps one loading screen alive across scenes: the first instance registers statically and
 * survives scene loads, and later ones destroy themselves. The static Load methods show the
 * loading camera and set isLoading, most of them before switching scenes through KQSceneManager.
 * UnLoad and DestroyLoadScreen hide it again.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
    
    public GameObject loadingObject;
    public GameObject continueButton;
    public GameObject tipsScreen;
    public GameObject camera;
    public GameObject loadingPane;
    public static bool isLoading;
    
    public static LoadingScreen instance = null;
    /// <summary>
    /// A duplicate destroys itself and returns at once, so the static instance keeps pointing to
    /// the first one.
    /// </summary>
    void Awake() {
        if(instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        if(!loadingObject){
            loadingObject = this.gameObject;
        }
        if(!camera){
            camera = GameObject.Find("Loading Camera");
        }
        Debug.Log("Loading");
        DontDestroyOnLoad(instance.loadingObject);
    }
    
    /// <summary>
    /// Like the string overload, this expects instance to be set and marks the loading object
    /// persistent again before the scene switch.
    /// </summary>
    public static void Load(int index){
        DontDestroyOnLoad(instance.loadingObject);
        isLoading = true;
        Debug.Log("loading1");
        instance.camera.active = true;
        if(instance.loadingObject.active){
            Debug.LogWarning("It's active!");
        }
        instance.LoadLevel(index);
    }
    
    public static void Load(string levelName){
        DontDestroyOnLoad(instance.loadingObject);
        isLoading = true;
        Debug.Log("loading2");
        instance.camera.active = true;
        if(instance.loadingObject.active){
            Debug.LogWarning("It's active!");
        }
        instance.LoadLevel(levelName);
    }
    
    /// <summary>
    /// Shows the camera and pane but loads no scene; the caller loads it, as InGameHUD.LoadStore
    /// does. Without an instance it does nothing.
    /// </summary>
    public static void Load(){
        if(instance){
            isLoading = true;
            Debug.Log("loading");
            instance.camera.active = true;
            instance.loadingPane.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// The bar's x-scale is reset to zero so the next load starts empty; this runs even without an
    /// instance.
    /// </summary>
    public static void UnLoad(){
        Debug.Log("==== UNLOADING ====");
        if(instance){
            instance.camera.active = false;
            isLoading = false;
        }
        GameObject loadingBar = GameObject.Find("LoadingBarGraphic");
        if(loadingBar){
            loadingBar.transform.localScale = new Vector3(0f,1,1);
        }
    }
    
    void LoadLevel(int index){
        Debug.Log("TIPS");
        KQSceneManager.LoadScene(index);
    }
    
    void LoadLevel(string levelName){
        Debug.Log("TIPS");
        KQSceneManager.LoadScene(levelName);
    }
    
    /// <summary>
    /// Clears the wishing-well flag and hides the loading screen, then sends InitializeLevel to the
    /// main camera; DontRequireReceiver means no error if nothing handles it.
    /// </summary>
    void DestroyLoadScreen(){
        instance.tipsScreen.SetActiveRecursively(false);
        instance.continueButton.SetActiveRecursively(false);
        isLoading = false;
        KQSceneManager.isWishingWell = false;
        UnLoad();
        Camera.main.SendMessage("InitializeLevel", SendMessageOptions.DontRequireReceiver);
    }
}
