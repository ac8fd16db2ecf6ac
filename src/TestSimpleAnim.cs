/*
 * Plays AnimClip once at Start through the assigned CJAnimationComponent.
 */
using UnityEngine;

# pragma warning disable

public class	TestSimpleAnim : MonoBehaviour
{
	public	CJAnimationComponent	AnimComponent;
	public	AnimationClip	AnimClip;
	
	void	Start()
	{
		AnimComponent.Play(AnimClip);
	}
}
