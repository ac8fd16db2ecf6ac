using UnityEngine;
using System;
using System.Collections.Generic;

//New Player Preferences
public class KaiaCostumeSwap : MonoBehaviour {

	public CostumeKVPair[] Costumes;

	//New Player Preferences (oy my god the hassle)
	//WE USE IOSDOCUMENTPREFS NOW!!
	
	//Active Costume property
	static public string ActiveCostume{
		get{ return IOSDocumentPrefs.GetString("Player_ActiveCostume", "Normal"); }
		set{ IOSDocumentPrefs.SetString("Player_ActiveCostume",value); }
	}
	
	
	//Owned Costumes is a comma seperated list of costumes
	static public List<string> OwnedCostumes{
		get{ return new List<string>(IOSDocumentPrefs.GetString("Player_OwnedCostumes", "Normal").Split(","[0])); }
		set{ IOSDocumentPrefs.SetString("Player_OwnedCostumes",string.Join(",", value.ToArray())); }
	}
	
	private void Start(){
		//If the player is currently wearing a costume
		Debug.Log(gameObject.name);
		if(ActiveCostume != "Normal"){
			
			//Get the object that was part of this costume
			GameObject Costume = null;
			foreach(CostumeKVPair pair in Costumes){
				if(pair.Key == ActiveCostume){
					Costume = pair.Value;
					break;
				}
			}
			
			if(Costume != null){
				//Make sure we own the costume
				bool ownsCostume = false;
				foreach(string OCostume in OwnedCostumes){
					if(OCostume == ActiveCostume){ ownsCostume = true; break; }
				}
				
				if(!ownsCostume) {
					Debug.LogWarning("Player does not own costume: " + ActiveCostume);
					//The player doesn't own this costume, set the active costume to normal.
					ActiveCostume = "Normal";
				}else{
					//Set the achievement for putting on a costume
					AchievementManager.SetAchievement("KQ.Dress_Up");
					
					//We now retrieve the costumes mesh/material for the body
					SkinnedMeshRenderer mesh  = transform.FindChild("Main_Node/Kaia_Geo/KaiaBody").GetComponent<SkinnedMeshRenderer>();
					
					//Get the costumes skinned mesh renderer
					SkinnedMeshRenderer costumeMesh  = Costume.transform.FindChild("Main_Node/Kaia_Geo/KaiaBody").GetComponent<SkinnedMeshRenderer>();
					
					//Copy costume mesh/material over to kaia's main body
					mesh.sharedMesh = costumeMesh.sharedMesh;
					mesh.sharedMaterial = costumeMesh.sharedMaterial;
				}
			}else{
				Debug.LogError("Could not find costume: " + ActiveCostume);	
			}
		}
		
		Destroy(this); //Scipt is done.
	}
	
	static public void AddOwnedCostume(string name){
		List<string> OCostumes = OwnedCostumes;
		if(!OCostumes.Contains(name)){
			OCostumes.Add(name);
		}
		OwnedCostumes = OCostumes;
	}
	
	static public void RemoveOwnedCostume(string name){
		List<string> OCostumes = OwnedCostumes;
		if(OCostumes.Contains(name)){
			OCostumes.Remove(name);
		}
		OwnedCostumes = OCostumes;
	}
	
	static public bool PlayerOwnesCostume(string name){
		return OwnedCostumes.Contains(name);
	}
	
	[System.Serializable]
	public class CostumeKVPair {
		public string Key;
		public GameObject Value;
	}
}
