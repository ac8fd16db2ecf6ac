/*
 * Plays the dog's idle and move animations and carries out each move step handed over by
 * DogFollowerSimpleMoveController, which starts DoMove as a coroutine for every queued move. A
 * looping idle clip sits on a lower layer, and each move blends a clip on a higher layer over it.
 * The clip is chosen by movement mode and by where the step points relative to the dog's facing.
 * The transform snaps to the end point only after the clip finishes.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(DogFollowerSimpleMoveController))]
public class DogFollowerSimpleMoveAnimation : KaiaSimpleMover, IUndoable {
	public bool PrintAnimErrors = false;
	
	public CJAnimationComponent AnimComponent;
	
	[SerializeField]
	protected AnimConfig Idle;
	CJAnimState idleState;
	
	[SerializeField]
	protected AnimMoveModeConfig[] AnimMoveModeList;
	
	[SerializeField]
	protected AnimCustomConfig[] CustomAnimList;
	
	#region Private/Protected
	
	void Start(){
		// The idle clip stays on its own layer at full weight and never stops, so fading the move
		// layer out always reveals it.
		idleState = AnimComponent.AddAnimationClip(Idle.AnimClip);
		idleState.layer = (int)LocoAnimLayer.Idle;
		idleState.wrapMode = WrapMode.Loop;
		idleState.weight = 1f;
		idleState.enabled = true;
	}
	
	/// <summary>
	/// Convenience method to get the move animation config for the provided move mode.
	/// </summary>
	AnimMoveModeConfig GetAnimGroup(KaiaSimpleMoveEventArgs moveArgs){
		// Linear search by mode. With no match it logs and falls back to the first entry, so the
		// list needs at least one element.
		for (int i = 0; i < AnimMoveModeList.Length; i++){
			if (AnimMoveModeList[i].MoveMode == moveArgs.MoveMode){
				return AnimMoveModeList[i];
			}
		}
		Debug.LogError("Could not find proper match for move mode: " + moveArgs.MoveMode, this);
		return AnimMoveModeList[0];
	}
	#endregion

	#region Event Handling
	void OnEnable(){
		UndoManager.RegisterUndoObject(this);
	}
	
	void OnDisable(){
		UndoManager.UnregisterUndoObject(this);
	}

	public Action OnSaveUndoSnapshot(){
		// On undo restore the move layer is faded out with zero blend time, so no half-played step
		// stays visible over idle.
		return delegate {
			AnimComponent.BlendOutLayer((int)LocoAnimLayer.Move, 0f);

		};
	}
	#endregion
	
	#region SimpleMover Methods
	/// <summary>
	/// Animate and move the character from the starting position to the ending position.
	/// </summary>
	public override IEnumerator DoMove(KaiaSimpleMoveEventArgs moveArgs){
		// Plays the animation but does not move the character
		CJAnimState animState = PlayAnimFromSimpleMoveArgs(moveArgs);
		
		// Move states use ClampForever, so time keeps rising past length and this loop ends once
		// the clip has played through.
		while (animState.time < animState.length){
			yield return new WaitForEndOfFrame();
		}
		
		// Blend back to idle
		animState.Blend(0f, Idle.BlendTime, stop: false);
		
		// The position is set only here, so the dog jumps to End after the animation. Custom moves
		// keep their facing, and Victory uses a zero delta, which LookRotation cannot turn into a
		// facing.
		transform.position = moveArgs.End;
		if (moveArgs.MoveMode != MovementMode.Custom){
			transform.localRotation = Quaternion.LookRotation(moveArgs.End - moveArgs.Start, Vector3.up);
		}
	}

	protected CJAnimState PlayCustomAnim(string customAnimName){
		foreach(AnimCustomConfig animCustomConfig in CustomAnimList){
			if (animCustomConfig.CustomAnimName == customAnimName){
				return PlayActionAnim(animCustomConfig.AnimParams);
			}
		}
		Debug.LogError("Custom animation name: " + customAnimName + " is not setup.", this);
		
		return null;
	}

	protected CJAnimState PlayAnimFromSimpleMoveArgs(KaiaSimpleMoveEventArgs moveArgs){
		if (moveArgs.MoveMode == MovementMode.Custom){
			return PlayCustomAnim(moveArgs.CustomAnim);
		}
		
		Vector3 deltaMove = moveArgs.End - moveArgs.Start;
		Vector3 deltaDirection = deltaMove.normalized;
		Vector3 forDirection = transform.TransformDirection(Vector3.forward);
		float angle = Vector3.Angle(deltaDirection, forDirection);
		AnimMoveModeConfig moveModeConfig = GetAnimGroup(moveArgs);
		// Example: facing +z and stepping (-1,0,0) gives 90 degrees, which is a side case.
		// Cross((-1,0,0),(0,0,1)).y is 1, so Left plays. Exactly 45 or 145 degrees also counts as
		// a side step.
		if (angle < 45){
			return PlayActionAnim(moveModeConfig.Forward);
		}else if (angle > 145){
			return PlayActionAnim(moveModeConfig.Backward);
		}else if (Vector3.Cross(deltaDirection, forDirection).y > 0) {
			return PlayActionAnim(moveModeConfig.Left);
		} else {
			return PlayActionAnim(moveModeConfig.Right);
		}
	}

	// Applies given animation to the last empty move layer (overwrites the rest).
	protected CJAnimState PlayActionAnim(AnimConfig animConfig){
		CJAnimState state = AnimComponent.AddAnimationClip(animConfig.AnimClip);
		state.speed = animConfig.Speed;
		
		// A state already at full weight and past its length is wrapped by modulo, so back-to-back
		// steps with the same clip carry on from that point. Any other state restarts at zero.
		if ((state.weight >= 1.0f) && (state.time > state.length)) {
			state.time = state.time % state.length;
		}
		else {
			state.time = 0;
		}
		
		state.layer = (int)LocoAnimLayer.Move;
		state.wrapMode = WrapMode.ClampForever;
		state.Blend(1f, animConfig.BlendTime);
		return state;
	}
	#endregion
	#region Helper classes
	[System.Serializable]
	protected class AnimMoveModeConfig{
		/// <summary>
		/// One entry per MovementMode, with a clip for each of the four step directions relative to
		/// facing.
		/// </summary>
		public MovementMode MoveMode;
		public AnimConfig Forward;
		public AnimConfig Left;
		public AnimConfig Right;
		public AnimConfig Backward;
	}

	[System.Serializable]
	protected class AnimCustomConfig{
		public string CustomAnimName;
		public AnimConfig AnimParams;
	}	
	
	[System.Serializable]
	protected class AnimConfig{
		public AnimationClip AnimClip;
		public float BlendTime = 0.2f;
		public float Speed = 1.0f; // Multiplier to current animation speed
	}

	protected enum LocoAnimLayer{
		/// <summary>
		/// Move must stay the higher layer so it overrides Idle while its weight is up.
		/// </summary>
		Idle = 0,
		Move = 1,
	}
	#endregion
}
