/*
 * Saves the player's moves in a level to a text file of move vectors. While enabled, it listens to
 * the static move event of KaiaSimpleMoveController. Each step, end minus start followed by "+",
 * is appended to one growing string, and the whole file is rewritten after every step. Enabling
 * also makes the bonus tile material opaque white and turns on the player's draw-path input.
 */
using UnityEngine;
using System.IO;

public class PathRecorder : MonoBehaviour {
	/// <summary>
	/// Starts null, which concatenation treats as empty, and is never cleared, so each write holds
	/// every move since creation.
	/// </summary>
	string moveString;

	public Material bonusLevelTileMaterial;
	
	public bool draw;

	public PathType recordMode = PathType.Perfect;
	
	void Awake(){
	}
	
	void OnEnable(){
		// The event is static, so the handler is removed again on disable and destroy. A new
		// delegate for the same method and target compares equal, which is why removal works.
		KaiaSimpleMoveController.SimpleMoveEvent += new System.EventHandler<KaiaSimpleMoveEventArgs>(SimpleMoveEventHandler);
		bonusLevelTileMaterial = Resources.Load("Material/BonusLevelTile") as Material;
		bonusLevelTileMaterial.color = Color.white;
		GameObject.Find("Kaia Player").GetComponent<KaiaDrawPathInput>().enabled = true;
	}
	
	void OnDisable(){
		bonusLevelTileMaterial.color = new Color(1, 1, 1, 0);
		KaiaSimpleMoveController.SimpleMoveEvent -= new System.EventHandler<KaiaSimpleMoveEventArgs>(SimpleMoveEventHandler);
	}

	void OnDestroy(){
		// Unity's bool check is false when the material is null or already destroyed.
		if(bonusLevelTileMaterial){
			bonusLevelTileMaterial.color = new Color(1, 1, 1, 0);
		}
		KaiaSimpleMoveController.SimpleMoveEvent -= new System.EventHandler<KaiaSimpleMoveEventArgs>(SimpleMoveEventHandler);
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}



	void SimpleMoveEventHandler(object sender, KaiaSimpleMoveEventArgs e){
		// Moves from objects not tagged "Player" are ignored. A step from (0,0,0) to (1,0,0)
		// appends "(1.0, 0.0, 0.0)+".
		if(!draw){
			KaiaSimpleMoveController KSMC = sender as KaiaSimpleMoveController;
			if(KSMC.gameObject.tag == "Player"){
				moveString += (e.End - e.Start).ToString() + "+";
				RecordMovement(moveString);
			}
		}
	}

	void DrawEventHandler(Vector3 direction){
		if(draw){
			moveString += direction + "+";
			RecordMovement(moveString);
		}
	}

	void RecordMovement(string writeString){

		// The path type plus the draw flag pick the file name, e.g. Perfect without draw gives
		// "<level>_Perfect.txt". The path is relative to the working directory.
		switch (recordMode)
		{
			case PathType.Quickest:
				if(draw){
					File.WriteAllText("Assets/Resources/Level Solutions/" + Application.loadedLevelName + "_Quickest_Draw.txt", writeString);
				} else {
					File.WriteAllText("Assets/Resources/Level Solutions/" + Application.loadedLevelName + "_Quickest.txt", writeString);
				}
			   break;
			case PathType.Animal:
				if(draw){
					File.WriteAllText("Assets/Resources/Level Solutions/" + Application.loadedLevelName + "_Animal_Draw.txt", writeString);
				} else {
					File.WriteAllText("Assets/Resources/Level Solutions/" + Application.loadedLevelName + "_Animal.txt", writeString);
				}
			   break;
			case PathType.Perfect:
				if(draw){
					File.WriteAllText("Assets/Resources/Level Solutions/" + Application.loadedLevelName + "_Perfect_Draw.txt", writeString);
				} else {
					File.WriteAllText("Assets/Resources/Level Solutions/" + Application.loadedLevelName + "_Perfect.txt", writeString);
				}
			   break;
			case PathType.Tutorial:
				if(draw){
					File.WriteAllText("Assets/Resources/Level Solutions/" + Application.loadedLevelName + "_Tutorial_Draw.txt", writeString);
				} else {
					File.WriteAllText("Assets/Resources/Level Solutions/" + Application.loadedLevelName + "_Tutorial.txt", writeString);
				}
			   break;
		}
	}

	public void StopRecordingAnimal(){
		// Other modes keep recording until StopRecordingAll or disable.
		if(recordMode == PathType.Animal){
			KaiaSimpleMoveController.SimpleMoveEvent -= new System.EventHandler<KaiaSimpleMoveEventArgs>(SimpleMoveEventHandler);
		}
	}
	
	public void StopRecordingAll(){
		KaiaSimpleMoveController.SimpleMoveEvent -= new System.EventHandler<KaiaSimpleMoveEventArgs>(SimpleMoveEventHandler);
	}
}
