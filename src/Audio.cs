/*
 * Drives the two AudioSource components on this object: index 0 carries gameplay music and index 1
 * menu music. Each frame Update syncs both to the MainScript state found on the main camera. The
 * public On methods are event hooks that play one-shot effects or swap and restart the gameplay
 * clip. OnShatter sets a mute flag that Update applies to gameplay volume until OnStartLevel
 * clears it. Start must run before any hook that indexes audios.
 */
using UnityEngine;

public class Audio : MonoBehaviour {
	public const uint AUDIO_MAIN_BGM = 0;
	public const uint AUDIO_MENU_BGM = 1;
	
	public AudioClip BGM;
	public AudioClip Menu;
	
	public AudioClip Heart;

	public float SFXVolume = 1f;
	public AudioClip Shoot;
	public AudioClip BigShoot;
	public AudioClip Shatter;
	
	public float MusicVolume = 1f;
	public AudioClip Victory;
	
	AudioSource[] audios;
	
	bool mute;
	
	// Use this for initialization
	void Start () {
		// At least two AudioSource components are required, and the order returned here decides
		// which one gets which clip.
		Object[] aud = GetComponents(typeof(AudioSource));
		audios = new AudioSource[aud.Length];
		
		for(int a=0;a<aud.Length;++a)
		{audios[a] = (AudioSource)aud[a];}
		
		audios[AUDIO_MAIN_BGM].clip = BGM;
		audios[AUDIO_MAIN_BGM].volume = 1f;
		audios[AUDIO_MAIN_BGM].loop = true;
		audios[AUDIO_MAIN_BGM].playOnAwake = true;
		
		audios[AUDIO_MENU_BGM].clip = Menu;
		audios[AUDIO_MENU_BGM].volume = 1f;
		audios[AUDIO_MENU_BGM].loop = true;
		audios[AUDIO_MENU_BGM].playOnAwake = true;		
	}
	
	// Update is called once per frame
	void Update () {
		// On level 0 this pause and resume logic is skipped, so gameplay music there is left as
		// the event hooks set it.
		if((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).Level != 0) {
			if((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent > 0f 
				|| (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).GameOverPercent > 0f) {
				if(audios[AUDIO_MAIN_BGM].isPlaying) {
					audios[AUDIO_MAIN_BGM].Pause();
				}
			} else {
				if(!audios[AUDIO_MAIN_BGM].isPlaying) {
					audios[AUDIO_MAIN_BGM].Play();
				}
			}
		}
		
		
		
		if((Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).MenuPercent == 0
			&& (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).GameOverPercent == 0) {
			if(audios[AUDIO_MENU_BGM].isPlaying) {
				audios[AUDIO_MENU_BGM].Stop();
				// Rewinding on stop makes the next overlay start the menu track from its
				// beginning.
				audios[AUDIO_MENU_BGM].time = 0;
			}
		} else {
			if(!audios[AUDIO_MENU_BGM].isPlaying) {
				audios[AUDIO_MENU_BGM].Play();
			}
			// The menu track fades with the overlay; for example CombinedPercent 0.5 and
			// MusicVolume 0.8 give volume 0.4.
			audios[AUDIO_MENU_BGM].volume = (Camera.mainCamera.GetComponent(typeof(MainScript)) as MainScript).CombinedPercent * MusicVolume;
		}
		
		// This runs every frame, so it overrides any gameplay volume set elsewhere, including the
		// one set in OnStartLevel.
		if(mute) {
			audios[AUDIO_MAIN_BGM].volume = 0f;
		} else {
			audios[AUDIO_MAIN_BGM].volume = MusicVolume;
		}
	}
	
	void OnDestroy() {
	}
	
	/// <summary>
	/// PlayClipAtPoint uses a temporary source at the origin, so one-shot effects never touch the
	/// audios array.
	/// </summary>
	public void OnShoot(bool big) {
		if(!big)
			AudioSource.PlayClipAtPoint(Shoot, Vector3.zero, SFXVolume);
		else
			AudioSource.PlayClipAtPoint(BigShoot, Vector3.zero, SFXVolume);		
	}
	
	public void OnVictoryComplete() {
		AudioSource.PlayClipAtPoint(Victory, Vector3.zero, SFXVolume);		
	}
	
	public void OnStartLevel() {
		mute = false;
		
		audios[AUDIO_MAIN_BGM].clip = BGM;
		audios[AUDIO_MAIN_BGM].time = 0;
		audios[AUDIO_MAIN_BGM].volume = MusicVolume;
		audios[AUDIO_MAIN_BGM].Play();
	}
	
	/// <summary>
	/// A dud shatter only plays the sound, while any other shatter silences gameplay music from the
	/// next Update onward.
	/// </summary>
	public void OnShatter(bool dud) {
		if(!dud)
			mute = true;
		
		AudioSource.PlayClipAtPoint(Shatter, Vector3.zero, SFXVolume);
	}
	
	/// <summary>
	/// Loop is still true from Start, so the Heart clip repeats until OnStartLevel puts BGM back.
	/// </summary>
	public void OnWinLevel() {
		audios[AUDIO_MAIN_BGM].Stop();
		audios[AUDIO_MAIN_BGM].clip = Heart;
		audios[AUDIO_MAIN_BGM].Play();		
	}
	
	/// <summary>
	/// Update then keeps or stops the menu track depending on the overlay percentages.
	/// </summary>
	public void OnHit() {
		audios[AUDIO_MENU_BGM].time = 0;
		audios[AUDIO_MENU_BGM].Play();
		audios[AUDIO_MAIN_BGM].Stop();
	}
}
