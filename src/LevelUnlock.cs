/*
 * Unlocks every button in levelButtonArray on click, or on enable once ActivateOnEnable has set
 * the flag, saves each one as unlocked, and then deactivates this object.
 */
using UnityEngine;

public class LevelUnlock : MonoBehaviour {

public LevelButton[] levelButtonArray;
public bool activateOnEnable = false;

///////////////////////////// Initialize ////////////////////////////////////
	void Start() {
	}
	
	void Update() {
	
	}

	void OnClick() {
		Unlock();
	}

	void OnEnable() {
        if (activateOnEnable) Unlock();
    }
    
    void Unlock() {
    	if(levelButtonArray.Length > 0) {
	    	for(int i=0; i<levelButtonArray.Length; i++) {
	    		levelButtonArray[i].Unlock();
	    		
	    		// The key offsets levelID by WorldButton.WorldOffset, so levelID 3 with an offset
	    		// of 20 gives Level_23_unlocked.
	    		IOSDocumentPrefs.SetInt("Level_"+(levelButtonArray[i].levelID+WorldButton.WorldOffset)+"_unlocked",1);
	    	}
	   		this.gameObject.SetActiveRecursively(false);
    	}
    }
    
    public void ActivateOnEnable() {
    	activateOnEnable = true;
    }
}
