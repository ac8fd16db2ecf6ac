/*
 * Wraps the AnimationState of one clip on an Animation, adding the clip under its name if it is not
 * there yet. time is not wrapped: it keeps growing past length. Blend fades the weight to a target
 * (enabling the state); with stop, the other states of the layer fade out and stop.
 */
using UnityEngine;

public class CJAnimState
{
	Animation anim;
	AnimationState state;

	public CJAnimState(Animation animComponent, AnimationClip animClip, string name)
	{
		if (animComponent[name] == null)
		{
			animComponent.AddClip(animClip, name);
		}
		anim = animComponent;
		state = animComponent[name];
	}

	public AnimationClip clip { get { return state.clip; } }
	public string name { get { return state.name; } }
	public float length { get { return state.length; } }
	public bool enabled { get { return state.enabled; } set { state.enabled = value; } }
	public float weight { get { return state.weight; } set { state.weight = value; } }
	public float time { get { return state.time; } set { state.time = value; } }
	public float speed { get { return state.speed; } set { state.speed = value; } }
	public int layer { get { return state.layer; } set { state.layer = value; } }
	public WrapMode wrapMode { get { return state.wrapMode; } set { state.wrapMode = value; } }

	public void Blend(float target, float fade, bool stop = true)
	{
		if (stop && target > 0.0f)
		{
			anim.CrossFade(name, fade);
		}
		anim.Blend(name, target, fade);
	}

	// The Animation advances the fades itself each frame.
	public void LateUpdate()
	{
	}

	protected BoneAtom GetBoneAtom(Transform bone)
	{
		return GetBoneAtomAtTime(bone, time);
	}

	// Clips carry no curves here, so the bone's pose under the clip is its current local pose.
	protected BoneAtom GetBoneAtomAtTime(Transform bone, float t)
	{
		return new BoneAtom(bone.localPosition, bone.localRotation);
	}
}
