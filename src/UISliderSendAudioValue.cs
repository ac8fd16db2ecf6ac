using UnityEngine;

public class UISliderSendAudioValue : UISlider
{
	public bool updateMusicVolume = true;
	
	public AudioManager audioManager;
	public ToggleButton toggleButton;
	
	protected void OnEnable( )
	{
		if (updateMusicVolume)
		{
			rawValue = AudioManager.MusicVolume;
		}
		else
		{
			rawValue = AudioManager.SFXVolume;
		}
		
		Start();
	}
	
	protected void OnDisable( )
	{
		
	}
	
    /// <summary>
    /// NGUI -> UISlider's UpdateDrag (When there is a Drag on the Slider)
    /// First we setup the new rawValue then we call the SetVolume function.
    /// </summary>
	protected override void UpdateDrag( )
	{
		base.UpdateDrag();
		if(rawValue == 1)
		{
			rawValue = 0.99f;
		}
		SetVolume( );
	}
	
    /// <summary>
    /// Based on the updateMusicVolume bool, it'll either send the new Music Volume to the AudioManager or the SFX Volume of it. Also, if the new volume is 0, then it will Toggle off the audio. But if the audio is OFF and The new Volume is A) above 0 and B) the toggle button is NOT active. Then we'll toggle it on.
    /// </summary>
	protected virtual void SetVolume( )
	{
		if( updateMusicVolume )
		{
			AudioManager.MusicVolume = rawValue;
			if( rawValue <= 0 )
			{
				toggleButton.SetState(false);
				AudioManager.Instance.ToggleMusic(false);
			}
			else if(!toggleButton.isActive)
			{
				toggleButton.SetState(true);
				AudioManager.Instance.ToggleMusic(true);
			}
		}
		else
		{
			AudioManager.SFXVolume = rawValue;
			if( rawValue <= 0 )
			{
				toggleButton.SetState(false);
				AudioManager.Instance.ToggleSFX(false);
			}
			else if(!toggleButton.isActive)
			{
				toggleButton.SetState(true);
				AudioManager.Instance.ToggleSFX(true);
			}
		}
	}
	
    /// <summary>
    /// Keeps the audio value at a minimum of 0.1 while the audio is toggled on.
    /// </summary>
	protected virtual void MinimumVolume( )
	{
		if(toggleButton.isActive)
		{
			if(rawValue <= 0.1f)
			{
				rawValue = 0.1f;
				if(updateMusicVolume)
				{
					AudioManager.MusicVolume = rawValue;
				}
				else
				{
					AudioManager.SFXVolume = rawValue;
				}
			}
		}
	}
}
