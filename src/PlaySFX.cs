/*
 * Plays clips from SFXArray through one AudioSource, scaled by AudioManager.SFXVolume and silent
 * while AudioManager.sfx is off. Play on start or enable waits for initialized, which the
 * level-start handler sets. While loop is set, Update replays the sound with alternating delays.
 * Fade hands volume over to a FadeAudio on the same object.
 */
using UnityEngine;
using System;

public class PlaySFX : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip[] SFXArray;
	public bool randomize = true, playOnStart = false, playOnEnable = false, playOneShot = false, loop = false, useSecondaryDelay = false;
	protected float timer = 0;
	public float delay = 2f, secondaryDelay = 0f;
	private int clipIndex;
	public float sfxIndex = 0.0f;
	public bool allowOverride = false;
	public bool initialized = false;
	public bool fade = false;
	public float startTime = 0.0f;
	public float originalVolume = 0.0f;

	public bool IsPlaying
	{
		get
		{
			return audioSource.isPlaying;
		}
	}
	
	void Awake()
	{
		if(!audioSource)
			audioSource = GetComponent<AudioSource>();
	}

	void Start()
	{
		if(audioSource)
			originalVolume = audioSource.volume;

		if(AudioManager.sfx && playOnStart && this.initialized)
			PlayAudio();
	}

	void LevelStartEventHandler(object sender, LevelStartEventArgs e)
	{
		if(AudioManager.sfx && playOnStart)
			PlayAudio();

		initialized = true;
	}

	/// <summary>
	/// ignoreOnInit swallows exactly one call. Otherwise the index is random in [randomMin,
	/// randomMax) when randomMax is below the clip count and randomMin is not negative, and random
	/// over the whole array if not. With the defaults 0 and 0, Random.Range returns 0.
	/// </summary>
	public virtual void PlayAudio()
	{
		if(ignoreOnInit)
		{
			ignoreOnInit = false;
			// ignore the first initialization
		}
		else
		{
			if(randomize)
			{
				if(this.randomMax < SFXArray.Length && this.randomMin >= 0)
				{
					clipIndex = UnityEngine.Random.Range(this.randomMin, this.randomMax);
				}
				else
				{
					clipIndex = UnityEngine.Random.Range(0, SFXArray.Length);
				}
			}
			else
			{
				clipIndex = (int)sfxIndex;
			}
			PlayAudio(clipIndex);
		}
	}

	public int randomMin = 0;
	public int randomMax = 0;
	public bool ignoreOnInit = false;

	public virtual void PlayAudio(int index)
	{
		// Volume is rebuilt from originalVolume each time, so repeated plays never compound the
		// scaling. Without allowOverride, a sound that is already playing is not cut off.
		if(AudioManager.sfx && SFXArray.Length > 0 && index < SFXArray.Length && audioSource != null)
		{
			if(!allowOverride && audioSource.isPlaying)
				return;

			audioSource.volume = originalVolume * AudioManager.SFXVolume;
			if(audioSource.enabled)
			{
				audioSource.clip = SFXArray[index];
				if(startTime > 0)
					audioSource.time = startTime;
				if(playOneShot)
					audioSource.PlayOneShot(audioSource.clip);
				else if(audioSource.enabled)
					audioSource.Play();
				Fade();
			}
		}
	}
	
	public virtual void PlayAudioClip(int index)
	{
		PlayAudio(index);
	}
	
	protected virtual void	OnEnable()
	{
		EventPublisher.LevelStart += LevelStartEventHandler;
		EventPublisher.SFXToggle += new EventPublisher.SFXToggleHandler(SFXToggle);
		
		if(playOnEnable && this.initialized)
		{
			PlayAudio();
		}
	}

	protected virtual	void	OnDisable()
	{
		EventPublisher.LevelStart -= LevelStartEventHandler;
		EventPublisher.SFXToggle -= new EventPublisher.SFXToggleHandler(SFXToggle);
	}

	public void SFXToggle(bool sfx)
	{
		if(audioSource != null)
		{
			// Turning sound on restarts only playOnStart sources; turning it off stops any source.
			if(sfx && playOnStart)
			{
				audioSource.volume = originalVolume * AudioManager.SFXVolume;
				audioSource.Play();
			}
			else
			{
				audioSource.Stop();
			}
		}
	}

	public virtual void AllowOverride()
	{
		allowOverride = true;
	}

	public virtual void DoNotAllowOverride()
	{
		allowOverride = false;
	}

	public void Fade()
	{
		if(fade)
		{
			FadeAudio fadeAudio = GetComponent<FadeAudio>();
			if(fadeAudio)
				fadeAudio.enabled = true;
		}
	}

	void Update()
	{
		if (loop)
		{
			if(!audioSource.isPlaying)
			{
				// timer counts only silent time, so delay 2 and secondaryDelay 5 give gaps of 2,
				// 5, 2 and 5 seconds between plays.
				timer += Time.deltaTime;
				
				if(timer >= delay && !useSecondaryDelay)
				{
					PlayAudio();
					if(secondaryDelay > 0)
						useSecondaryDelay = true;
					timer = 0;
				}
				else if(timer >= secondaryDelay && useSecondaryDelay)
				{
					PlayAudio();
					timer = 0;
					useSecondaryDelay = false;
				}
					
			}
		}
	}
}
