using UnityEngine;

public class OnLevelStart_ChangeMaterial : MonoBehaviour 
{	
	public Material[] materialArray;
	public Renderer[] rendererArray;
	
	void OnEnable () 
	{
		EventPublisher.LevelStart += LevelStartEventHandler;
	}
	
	void OnDisable()
	{
		EventPublisher.LevelStart -= LevelStartEventHandler;
	}
	
	void LevelStartEventHandler (object sender, LevelStartEventArgs e) 
	{
		int levelID = (int)e.levelType;
		if(levelID >= 0 && levelID < materialArray.Length)
		{
			foreach(Renderer renderObject in rendererArray)
			{
				renderObject.material = materialArray[levelID];
			}
		}
	}
}
