/*
 * Keeps the music and sound-effect on/off flags and their volumes, and saves them through
 * IOSDocumentPrefs under the "Music", "SFX", "MusicVolume" and "SFXVolume" keys. On enable, the
 * first manager becomes the static Instance. It then records the AudioSource's starting volume,
 * restores the saved settings with Load, and starts music in the two menu scenes. In game levels
 * it also follows LevelStart, so each level type picks its clip from musicArray. TogglePlayMusic
 * brings the music flag and the source's playing state into line and saves the flag; the SFX flag
 * is only saved and announced through EventPublisher.OnSFXToggle.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public static bool music;
	public static bool sfx = false;
	public AudioSource myAudioSource;
	
	private float musicVolume = 0.7f;
	private float sfxVolume = 0.7f;
	
	public bool isInGameLevel;
	
	public AudioClip[] musicArray = new AudioClip[1];
	
	public AudioClip[] sfxArray = new AudioClip[1];
	
	public float defaultVolume = 1f;
	
	public static AudioManager Instance;
	
	// properties
	public static float MusicVolume{
		// Reads the saved value and returns 0.7 when the key is absent; it never reads the
		// instance's musicVolume field.
		get{
			if(IOSDocumentPrefs.HasKey("MusicVolume")){
				return IOSDocumentPrefs.GetFloat("MusicVolume", 0f);
			}
			return 0.7f;
		}
		set{
			// With no Instance assigned, the new value is dropped and nothing is saved.
			if(Instance){
				Instance.ChangeMusicVolume(value);
			}
			
		}
	}
	public static float SFXVolume{
		get{
			if(IOSDocumentPrefs.HasKey("SFXVolume")){
				return IOSDocumentPrefs.GetFloat("SFXVolume", 0f);
			}
			return 0.7f;
		}
		set{
			if(Instance){
				Instance.ChangeSFXVolume(value);
			}
		}
	}
	
	private void Awake () {
	

	}
	
	private void OnEnable(){
		
		// Instance is never cleared in this class, so it keeps pointing at the first manager that
		// was enabled.
		if(Instance == null){
			Instance = this;
		}
		
		if(isInGameLevel){
			EventPublisher.LevelStart += HandleLevelStartEvent;
		}
		if(!myAudioSource){
			myAudioSource = this.GetComponent<AudioSource>();
		}
		
		// Captured before Load scales the volume, so a source set to 0.8 with a saved volume of
		// 0.7 plays at 0.56. OnDisable puts this value back, so re-enabling does not capture an
		// already scaled volume.
		defaultVolume = myAudioSource.volume;
		
		Load ();
		
		// Both sides are lowercased, so the scene name matches regardless of its case.
		if(KQSceneManager.LoadedLevelName.ToLower() == "mainmenu_ngui" || KQSceneManager.LoadedLevelName.ToLower() == "introScene_3D".ToLower()){		
			Debug.Log("AudioManager::OnEnable TogglePlayMusic");
			TogglePlayMusic();
		} else {
			Debug.Log (KQSceneManager.LoadedLevelName);
		}
	}
	
	
	private void OnDisable() {
		EventPublisher.LevelStart -= HandleLevelStartEvent;
		myAudioSource.volume = defaultVolume;
	}
	
	private void OnDestroy(){
		EventPublisher.LevelStart -= HandleLevelStartEvent;
	}
	
	public void ToggleMusic (){
		music = !music;
		TogglePlayMusic ();
	}
	public void ToggleMusic (bool enable){
		music = enable;
		TogglePlayMusic ();
	}
	
	public void TogglePlayMusic (){
		// When the flag already matches the playing state, nothing changes; the flag is still
		// saved as "True" or "False", which Load parses back.
		if(!music && myAudioSource.isPlaying){
			myAudioSource.Stop();
		} else if (music && !myAudioSource.isPlaying){
			myAudioSource.Play();
		}	
		IOSDocumentPrefs.SetString("Music", "" + music); 
	}
	
	public void ChangeMusicVolume (float volume){
		musicVolume = volume;
		
		if(myAudioSource){
			myAudioSource.volume = defaultVolume * musicVolume;
		}
		IOSDocumentPrefs.SetFloat("MusicVolume", volume);
	}
	public void ChangeSFXVolume (float volume){
		// Only stored and saved; no audio source is changed here.
		sfxVolume = volume;
		IOSDocumentPrefs.SetFloat("SFXVolume", volume);
	}
	
	
	private void PlaySFX( int id) {
		
	}
	
	//event handlers
	private void HandleLevelStartEvent (object sender, LevelStartEventArgs e){
		// The level type's integer value is used as the index into musicArray.
		ChangeMusic((int)e.levelType);		
	}
	
	// need method for outside calls that do not know about the LevelType Enumeration
	public void ChangeMusic (int musicID){
		ChangeMusic (musicID, 0f);
	}
	
	public void ChangeMusic(int musicID, float startTime){
		// An out-of-range ID keeps the current clip, but the playback time is still reset and the
		// play state is rechecked.
		if(musicID >= 0 && musicID < musicArray.Length){
			myAudioSource.clip = musicArray[musicID];
		}
		myAudioSource.time = startTime;
		
		TogglePlayMusic ();
	}
	
	public void ToggleSFX (){
		sfx = !sfx;
		IOSDocumentPrefs.SetString("SFX", "" + sfx);
		EventPublisher.OnSFXToggle (sfx);
	}
	
	public void ToggleSFX (bool enable){
		sfx = enable;
		IOSDocumentPrefs.SetString("SFX", "" + sfx);
		EventPublisher.OnSFXToggle (sfx);
	}
	
	public void ToggleAllAudio(){
		// If either flag is on, both turn off; only when both are off do both turn on.
		if(sfx || music){
			sfx = false;
			music = false;
		} else {
			sfx = true;
			music = true;
		}
		// Only SFX is saved here; TogglePlayMusic saves the music flag.
		IOSDocumentPrefs.SetString("SFX", "" + sfx);
		EventPublisher.OnSFXToggle (sfx);
				
		TogglePlayMusic();
	}
	
	public void Load(){
		// A missing or empty value defaults to on and is written back as "true"; a non-empty value
		// that fails to parse leaves the flag false.
		if(IOSDocumentPrefs.GetString("Music", string.Empty) != string.Empty){
			bool.TryParse(IOSDocumentPrefs.GetString("Music", string.Empty), out music);
		} else {
			IOSDocumentPrefs.SetString("Music", "true");
			music = true;		
		}
		
		if(IOSDocumentPrefs.GetString("SFX", string.Empty) != string.Empty){
			bool.TryParse(IOSDocumentPrefs.GetString("SFX", string.Empty), out sfx);
		} else {
			
			IOSDocumentPrefs.SetString("SFX", "true");
			sfx = true;
		}
		
		// Volumes go through the Change methods, so they are applied to the source and saved
		// again.
		if(!IOSDocumentPrefs.HasKey("MusicVolume")){
			ChangeMusicVolume(0.7f);
		} else {
			ChangeMusicVolume(IOSDocumentPrefs.GetFloat("MusicVolume", 0f));
		}
		if(!IOSDocumentPrefs.HasKey("SFXVolume")){
			ChangeSFXVolume(0.7f);
		} else {
			ChangeSFXVolume(IOSDocumentPrefs.GetFloat("SFXVolume", 0f));
		}
		
	}
}
