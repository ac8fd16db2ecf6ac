/*
 * Hides a world's lock overlay once its saved unlock flag is set; clicking, or enabling with
 * activateOnEnable set, saves that flag and unlocks the world button.
 */
using UnityEngine;

public class WorldUnlock : MonoBehaviour {

	public WorldButton worldButton;
	public bool activateOnEnable;
	private LevelType levelType;

	public LevelUnlock levelUnlock;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() 
	{
		Unlock();
	}

	void OnEnable()
	{

		if(!worldButton)
		{
			worldButton = transform.parent.GetComponent<WorldButton>();
		}
		// worldID starts at 1, so worldID 2 gives LevelType value 1, whose name builds the saved
		// key.
		levelType = (LevelType)(worldButton.worldID - 1);
		

		if(worldButton.worldID == 1|| IOSDocumentPrefs.GetInt(levelType.ToString()+"_unlocked", 0) >= 1)
		{
			gameObject.SetActiveRecursively(false);
		}

		if(activateOnEnable)
		{
			Unlock();

		}

	}

	void Unlock()
	{
		IOSDocumentPrefs.SetInt(levelType.ToString()+"_unlocked", 1);
		worldButton.Unlock();
		this.gameObject.SetActiveRecursively(false);
		if(levelUnlock)
		{
			levelUnlock.ActivateOnEnable();
		}
	}

	void ActivateOnEnable()
	{
		// Makes the next OnEnable unlock at once.
		activateOnEnable = true;
	}

}
