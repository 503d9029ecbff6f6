using System.Collections;
using UnityEngine;

/* Manage the sound in the whole game on the "SoundFXManager" gameobject that
 * must be attach at every scenes.
 * */
public class SoundFxManager : MonoBehaviour
{
	// Here's the instance of this singleton
	public static SoundFxManager mInstance;

	public AudioClip popupOpenSound;
	public AudioClip joystickNavSound;
	public AudioClip buttonClickSound;
	public AudioClip startLevelSound;
	public AudioClip levelClearSound;
	public AudioClip levelFailSound;
	public AudioClip menuSlidingSound;
	public AudioClip newHighScoreSound;
	public AudioClip wallCollisionSound;
	public AudioClip perfectScoreSound;
	public AudioClip perfectScoreSound2;
	public AudioClip perfectScoreSound3;
	public AudioClip scoreSound;

	// Here's the Audio Sources the song will be played on
	public PooledAudioSource[] audioSources;
	public int currentAudioSourceIndex;
	public float globalVolume = 1;
	private AudioSource musicAudioSource;
	
	void Start() {
		// Music plays on the AudioSource on this same object; without one, PlayMusic and StopMusic
		// do nothing.
		musicAudioSource = this.gameObject.GetComponent<AudioSource>();
		Debug.Log("audioSource="+musicAudioSource);
	}
	
	public void PlayClickSound ()
	{
		// Play the right sound.
		GetInstance().Play(buttonClickSound);
	}

	/// <summary>
	/// Only stores and saves the value; sources already playing keep their volume until they are
	/// next played.
	/// </summary>
	public void SetGlobalVolume(float volume){
		this.globalVolume = volume;
		PlayerPrefs.SetFloat("soundVolume", globalVolume);
	}

	// Sent by the volume sliders with a value from 0 to 100.
	void OnSoundVolumeChanged(float volume){
		SetGlobalVolume(volume / 100f);
	}

	public void StopAllSounds(){
		for (int i=0; i<audioSources.Length; i++){
			audioSources[i].Stop();
		}
	}

	public void PlayRandomPitch(AudioClip clip, bool shouldRandomizePitch = true, float volume = -1)
	{
		if (IsOn())
		{
			if (clip == null) { return; } // if sounds is null then return..

			// Here's the fun part, each time a sound is played, we grab the next audio source in our list, and move on circular
			PooledAudioSource pooledAudioSource = GetFreeAudioSource();

			if (shouldRandomizePitch) {
				// Gives a pitch between 0.9 (1.65 - 0.75) and 1.65.
				pooledAudioSource.audioSource.pitch = 1.65f - Random.Range (0f, 0.75f);
			}
			else {
				pooledAudioSource.audioSource.pitch = 1f;				
			}

			// Sets volume if volume is not default value
			if (volume == -1)
				pooledAudioSource.audioSource.volume = this.globalVolume;
			else
				pooledAudioSource.audioSource.volume = volume;

			// Now play the sound
			pooledAudioSource.PlayOnly(clip);
		}
	}

	public void FadeOut(AudioClip audioClip){
		for (int i=0; i<audioSources.Length; i++){
			// Matches on clip alone, so every source holding this clip fades, whether or not it is
			// marked available.
			if (audioSources[i].audioSource.clip == audioClip)
				StartCoroutine(FadeOutCoroutine(audioSources[i]));
		}
	}

	public IEnumerator FadeOutCoroutine(PooledAudioSource pooledAudioSource){
		AudioSource audioSource = pooledAudioSource.audioSource;
		for (int i=0; audioSource.volume>0; i++){
			// Lowers volume by 0.125 per second, so a source at volume 1 takes about 8 seconds to
			// reach 0 before it is stopped.
			audioSource.volume = audioSource.volume - (0.5f/4 * Time.deltaTime);
			yield return null;
		}
		pooledAudioSource.Stop();
	}

	public bool IsPlaying(AudioClip audioClip){
		for (int i=0; i<audioSources.Length; i++){
			// A source still holding the clip but marked available no longer counts as playing it.
			if (audioSources[i].audioSource.clip == audioClip && !audioSources[i].isAvailable)
				return true;
		}
		return false;
	}

	public PooledAudioSource GetAudioSourcePlaying(AudioClip audioClip){
		for (int i=0; i<audioSources.Length; i++){
			if (audioSources[i].audioSource.clip == audioClip && !audioSources[i].isAvailable)
				return audioSources[i];
		}
		return null;
	}

	/// <summary>
	/// Round-robin search from currentAudioSourceIndex for a source whose isAvailable is set. If a
	/// full lap finds none, the source where the search began is reused, cutting off its sound.
	/// </summary>
	public PooledAudioSource GetFreeAudioSource(){
		PooledAudioSource pooledAudioSource ;
		
		// find a free source..
		int startIndex = currentAudioSourceIndex;

		// Here's the fun part, each time a sound is played, we grab the next audio source in our list, and move on circular
		while (!(audioSources[currentAudioSourceIndex].isAvailable))
		{		
			currentAudioSourceIndex++;
			if (currentAudioSourceIndex >= audioSources.Length) { currentAudioSourceIndex = 0; }

			if (startIndex == currentAudioSourceIndex) {
				break;
			}
		}

		pooledAudioSource = audioSources[currentAudioSourceIndex];

		// find an audiosouce that is preferable not playing a song..
		if (pooledAudioSource.audioSource.loop) {
			currentAudioSourceIndex++;
			if (currentAudioSourceIndex >= audioSources.Length) { 
				currentAudioSourceIndex = 0; 
			}
		
			startIndex = currentAudioSourceIndex;
			while (audioSources[currentAudioSourceIndex].audioSource.loop) {

				currentAudioSourceIndex++;
				if (currentAudioSourceIndex >= audioSources.Length) { 
					currentAudioSourceIndex = 0; 
				}

				if (startIndex == currentAudioSourceIndex) {
					break;
				}
			}

			if (currentAudioSourceIndex >= audioSources.Length) { currentAudioSourceIndex = 0; }
		}

		pooledAudioSource = audioSources[currentAudioSourceIndex];
		// Advances past the returned source so the next call starts searching at the following
		// slot.
		currentAudioSourceIndex++;
		if (currentAudioSourceIndex >= audioSources.Length) { 
			currentAudioSourceIndex = 0; 
		}
		return pooledAudioSource;
	}

	void Awake()
	{
		// The on/off choice is stored as the string "true" or "false", and defaults to on.
		mIsOn = PlayerPrefs.GetString("soundIsOn", "true") == "true";
		Debug.Log("PlayerPrefs.GetInt(soundIsOn)=" + PlayerPrefs.GetInt("soundIsOn") + " mIsOn=" + mIsOn);
		// If there's already an instance of the SoundFx script ( singleton )			
		if (mInstance != null && mInstance!=this)
		{
			// We destroy this one since there's already another present, and the game object this script is attached to..
			Debug.Log("Destroying SoundFXManager");
			// A second manager loaded with a later scene removes itself, so only the first
			// instance and its pool survive scene changes.
			Destroy(this.gameObject);
			return;
		}
		mInstance = this;

		this.currentAudioSourceIndex = 0;
		// The 32-source pool is built only when none were assigned, and each source is parented
		// under this object so it survives scene loads too.
		if (audioSources == null || audioSources.Length == 0) {
			audioSources = new PooledAudioSource[32];
			for (int i=0; i<audioSources.Length; i++) 
			{
				GameObject source = new GameObject("PooledAudioSource");
				source.AddComponent<PooledAudioSource>();
				audioSources[i] = source.GetComponent<PooledAudioSource>();
				audioSources[i].Init();
				source.transform.parent = this.transform;
			}
		}

		globalVolume = PlayerPrefs.GetFloat("soundVolume", 1);
		DontDestroyOnLoad(this.gameObject);
	}
	
	//Stops the music
	public void StopMusic(){
		if(musicAudioSource && musicAudioSource.isPlaying)
		{
			musicAudioSource.Stop();
		}
	}
	
	//Play the music
	public void PlayMusic(){
		if(musicAudioSource && !musicAudioSource.isPlaying)
		{
			musicAudioSource.volume = globalVolume;
			musicAudioSource.Play();
		}
	}

	//Static instance of SoundFxManager which allows it to be accessed by any other script.
	public static SoundFxManager GetInstance ()
	{
		return mInstance;
	}

	private bool mIsOn = true;
	
	public bool IsOn()
	{
		return mIsOn;
	}
	
	public void Play(AudioSource audioSourceToPlay)
	{
		Play(audioSourceToPlay, -1);
	}
	
	public void Loop(AudioSource audioSource, float volume){
		audioSource.loop = true;
		audioSource.pitch = 1;
		audioSource.volume = volume;
		audioSource.Play();
	}
	
	public void Play(AudioSource audioSourceToPlay, float volume)
	{
		if (IsOn() && audioSourceToPlay != null)
		{
			if (volume == -1)
				audioSourceToPlay.volume = this.globalVolume;
			else
				audioSourceToPlay.volume = volume;
			audioSourceToPlay.Play();
		}
	}

	public void Play(AudioClip audioClipToPlay){
		if (IsOn() && audioClipToPlay!=null){
			GetFreeAudioSource().Play(audioClipToPlay, this.globalVolume);
		}
	}

	public PooledAudioSource Loop(AudioClip audioClipToPlay)
	{
		return Loop(audioClipToPlay, this.globalVolume);
	}

	public PooledAudioSource Loop(AudioClip audioClipToPlay, float volume)
	{
		if (audioClipToPlay != null){
			PooledAudioSource pooledAudioSource = GetFreeAudioSource();
			pooledAudioSource.Loop(audioClipToPlay, volume);
			// When sound is off the loop is still started and then paused, so TurnOn(true) can
			// resume it.
			if (!IsOn())
				pooledAudioSource.Pause(true);
			return pooledAudioSource;
		}
		else{
			return null;
		}
	}

	public void Play(AudioClip audioClipToPlay, float volume)
	{
		if (IsOn()  && audioClipToPlay!=null){
			GetFreeAudioSource().Play(audioClipToPlay, volume);
		}
	}

	public virtual void TurnOn(bool shouldTurnOn)
	{
		mIsOn = shouldTurnOn;
		// Only looping sources are paused or resumed; one-shots already playing run to their end.
		for (int i = 0; i < audioSources.Length; i++) {
			if (audioSources[i].IsLooping()) {
				audioSources[i].Pause(!mIsOn);
			}
		}
		PlayerPrefs.SetString("soundIsOn", mIsOn ? "true" : "false");
	}
}
