/*
 * On each level-start event, gives every listed renderer the material whose index matches the
 * level type.
 */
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
		int levelTypeIndex = (int)e.levelType;
		// Level types with no matching material leave renderers unchanged. For example, type 3
		// with two materials does nothing.
		if(levelTypeIndex >= 0 && levelTypeIndex < materialArray.Length)
		{
			foreach(Renderer renderObject in rendererArray)
			{
				renderObject.material = materialArray[levelTypeIndex];
			}
		}
	}
}
