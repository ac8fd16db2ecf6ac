/*
 * Draws one on-screen button for each clip in the assigned Animation; clicking a button
 * cross-fades to that clip, and the last clicked clip's button gets an arrow prefix.
 */
using UnityEngine;

[System.Serializable]
public class AnimationViewer : MonoBehaviour
{
	public Animation anim;
	public float crossfadeTime = 0.2f;
	private string lastPlayed;
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnGUI()
	{
		int y = 10;
		
		foreach (AnimationState animState in anim)
		{
			// lastPlayed is null until the first click, so no button is marked at start.
			bool curAnim = lastPlayed == animState.name;
			
			if (GUI.Button (new Rect (10, y, 100, 50), (curAnim ? "-> " : "") + animState.name))
			{
				anim.CrossFade(animState.name, crossfadeTime);
				lastPlayed = animState.name;
			}
			
			// The step equals the button height, so the buttons stack without gaps at y = 10, 60,
			// 110 and so on.
			y += 50;
		}
	}
}
