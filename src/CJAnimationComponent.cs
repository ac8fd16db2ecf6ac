/*
 * Plays legacy clips on an Animation component it adds in Awake, and moves RootMotionReceiver by
 * the motion the clips give RootMotionBone. Each clip gets one CJRMAnimState, which measures the
 * root bone's change for the frame. LateUpdate applies the change of each active state to the
 * receiver, then zeroes the root bone's local pose so only the receiver carries the movement. Both
 * transforms must be assigned before the first LateUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

# pragma warning disable

public class CJAnimationComponent : MonoBehaviour
{
	public	Transform RootMotionBone;
	public	Transform RootMotionReceiver;
	
	protected	Animation AnimComponent;
	
	protected	List<CJRMAnimState> AnimationStates = new List<CJRMAnimState>();
	
	void	OnEnable()
	{
	}
	
	void	Awake()
	{
		AnimComponent = gameObject.AddComponent<Animation>();
	}
	
	/// <summary>
	/// Returns the existing state for a clip added before, so repeated Play calls never create
	/// duplicates.
	/// </summary>
	public	CJAnimState	AddAnimationClip(AnimationClip animClip)
	{
		foreach (CJRMAnimState animState in AnimationStates)
		{
			if (animState.clip == animClip)
			{
				return animState;
			}
		}
		
		// Wrap the animation state into a CJAnimState that contains a root bone atom...
		CJRMAnimState	retAnim = new CJRMAnimState(AnimComponent, animClip);
		retAnim.RootMotionBone = RootMotionBone;
		
		AnimationStates.Add(retAnim);
		
		return retAnim;
	}
	
	public	void	BlendOutLayer(int layer, float blendTime)
	{
		foreach (CJRMAnimState animState in AnimationStates)
		{
			if (animState.layer == layer)
			{
				animState.Blend(0.0f, blendTime, false);
			}
		}
	}
	
	public	void	Play(AnimationClip animClip)
	{
		AddAnimationClip(animClip);
		AnimComponent.Play(animClip.name);
	}
	
	void	LateUpdate()
	{
		foreach (CJRMAnimState animState in AnimationStates)
		{
			BoneAtom	rootBoneAtom = animState.RootBoneAtom;
			
			animState.LateUpdateRootMotion();
			
			if (animState.enabled == true && animState.weight > 0.0f)
			{
				BoneAtom	deltaBoneAtom = animState.RootDeltaBoneAtom;
				
				// rootBoneAtom was read before LateUpdateRootMotion refreshed it, so this uses the
				// root's previous orientation to turn the position delta into the receiver's
				// space.
				Quaternion	qntInv = RootMotionReceiver.localRotation * Quaternion.Inverse(rootBoneAtom.Rotation);
				
				RootMotionReceiver.localPosition = RootMotionReceiver.localPosition + (qntInv * deltaBoneAtom.Position);
				RootMotionReceiver.localRotation = RootMotionReceiver.localRotation * deltaBoneAtom.Rotation;
			}
			
			animState.LateUpdate();
		}
		
		// Reset the root position & orientation as we have transfered it to the parent transform...
		RootMotionBone.localPosition = Vector3.zero;
		RootMotionBone.localRotation = Quaternion.identity;
	}
}
