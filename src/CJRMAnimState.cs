/*
 * Adds root-motion tracking to CJAnimState: it caches the root bone's pose at the clip's first and
 * last frame and, each frame, the change since the previous frame, which CJAnimationComponent
 * applies to its receiver.
 */
using UnityEngine;

# pragma warning disable

public class	CJRMAnimState : CJAnimState
{
	public	BoneAtom	RootDeltaBoneAtom;
	public	BoneAtom	RootBoneAtom;
	public	BoneAtom	FirstFrameRootBoneAtom;
	protected	BoneAtom	LastFrameRootBoneAtom;
	
	protected	Transform	_RootMotionBone;
	
	public CJRMAnimState(Animation animComponent, AnimationClip animClip) : base(animComponent, animClip, animClip.name)
	{
	}
	
	public	Transform	RootMotionBone
	{
		get
		{
			return _RootMotionBone;
		}
		set
		{
			// Recomputes only when the bone changes; setting null resets all cached atoms to
			// default values.
			if (value != _RootMotionBone)
			{
				_RootMotionBone = value;
				RecomputeRootMotionParams();
			}
		}
	}
	
	protected	void	RecomputeRootMotionParams()
	{
		if (_RootMotionBone != null)
		{
			RootBoneAtom = GetBoneAtom(_RootMotionBone);
			
			FirstFrameRootBoneAtom = GetBoneAtomAtTime(_RootMotionBone, 0.0f);
			
			WrapMode	oldWrapMode = this.wrapMode;
			// Sampling exactly at the clip length in Loop mode wraps to the first frame, so Clamp
			// is set briefly to read the real last pose, then the old mode is restored.
			this.wrapMode = WrapMode.Clamp;
			LastFrameRootBoneAtom = GetBoneAtomAtTime(_RootMotionBone, length);
			this.wrapMode = oldWrapMode;
		}
		else
		{
			RootBoneAtom = new BoneAtom();
			FirstFrameRootBoneAtom = new BoneAtom();
			LastFrameRootBoneAtom = new BoneAtom();
		}
	}
	
	public	void	LateUpdateRootMotion()
	{
		if (enabled == false || weight < 1.0e-4f || _RootMotionBone == null)
		{
			return;
		}
		
		float	deltaTime = Time.deltaTime * speed;
		float	prevRootAnimTime = Mathf.Clamp(time - deltaTime, 0.0f, length);
		
		BoneAtom	curBoneAtom = GetBoneAtom(_RootMotionBone);
		BoneAtom	prevBoneAtom = GetBoneAtomAtTime(_RootMotionBone, prevRootAnimTime);
		
		if (time < length || wrapMode != WrapMode.Loop)
		{
			RootDeltaBoneAtom = curBoneAtom - prevBoneAtom;
		}
		else
		{
			// Past the end of a looping clip, a step that reaches back before zero means the clip
			// wrapped this frame. For example, length 2, time 4.1 and step 0.2 give loopTime 0.1,
			// so the delta joins the part up to the last frame with the part from the first frame.
			float	loopTime = time % length;
			
			if (loopTime - deltaTime < 0.0f)
			{
				RootDeltaBoneAtom = LastFrameRootBoneAtom - GetBoneAtomAtTime(_RootMotionBone, loopTime - deltaTime + length);
				RootDeltaBoneAtom += curBoneAtom - FirstFrameRootBoneAtom;
			}
			else
			{
				RootDeltaBoneAtom = curBoneAtom - GetBoneAtomAtTime(_RootMotionBone, loopTime - deltaTime);
			}
		}
		
		RootBoneAtom = curBoneAtom;
	}
}
