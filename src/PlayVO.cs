/*
 * Plays voice lines on top of PlaySFX. The parameterless PlayAudio and PlayAudioClip are empty, so
 * the base loop, playOnStart and playOnEnable paths play nothing, and lines only come through
 * PlayVOClip. On level start it requests clip 23. The base class's own level-start handler also
 * runs, but it reaches the empty override.
 */
using UnityEngine;

public class PlayVO : PlaySFX {

	private AnimationClip prevAnimClip;
	private bool checkAnim, isSameAnim;
	private float prevAnimIndex;
	private AudioClip prevAudioClip;
	
	protected override void OnEnable(){
		EventPublisher.LevelStart += LevelStartEventHandler;
		KaiaSimpleMoveController.SimpleMoveEvent += SimpleMoveEventHandler;
		base.OnEnable();
	}

	protected override void OnDisable(){
		EventPublisher.LevelStart -= LevelStartEventHandler;
		KaiaSimpleMoveController.SimpleMoveEvent -= SimpleMoveEventHandler;
		base.OnDisable();
	}

	public void LevelStartEventHandler(object sender, LevelStartEventArgs e){
		SetVOVolume(0.8f);
		PlayVOClip(23f);
	}

	public void SimpleMoveEventHandler(object sender, KaiaSimpleMoveEventArgs e)
	{
		KaiaSimpleMoveController moveController = sender as KaiaSimpleMoveController;
		
		if(moveController.tag != "Player") 
			return;
	}

	public override void PlayAudio(){
	}

	public override void PlayAudioClip(int index){}
	
	/// <summary>
	/// The given index is used when randomMin equals randomMax or randomize is off. Otherwise a
	/// random index in [randomMin, randomMax) is played if randomMax does not exceed the clip
	/// count, and nothing plays if it does.
	/// </summary>
	public void PlayVOClip(float clipIndex){
		
		if((checkAnim && !isSameAnim) || !checkAnim){
			
			if(randomMin == randomMax || !randomize)
			{
				PlayAudio((int)clipIndex);
			}
			else if(randomMax <= this.SFXArray.Length)
			{
				PlayAudio(UnityEngine.Random.Range(this.randomMin, this.randomMax));
			}
			
			prevAudioClip = audioSource.clip;
		}
	}

	public void SetRandomMin(int min)
	{
		this.randomMin = min;
	}

	public void SetRandomMax(int max)
	{
		this.randomMax = max;
	}

	public void SetVOVolume(float volume)
	{
		if(audioSource)
			audioSource.volume = volume * AudioManager.SFXVolume;
	}
	
	public void ResetValues()
	{
		this.randomMin = 0;
		this.randomMax = 0;
		checkAnim = false;
		isSameAnim = false;
		audioSource.volume = 1f;
	}
	
	public void CompareWithPrevAnim(AnimationClip clip){
	}
	
	public void StoreAnim(AnimationClip clip)
	{
		UnityEngine.Debug.LogWarning("Storing anim");
		prevAnimClip = clip;
	}
}
