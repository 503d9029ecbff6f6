using UnityEngine;

/// <summary>
/// Singleton music player: level music, swapping and stopping, volume and on/off kept in PlayerPrefs.
/// </summary>
public class MusicManager : MonoBehaviour
{
	// Here's the instance of this singleton
	public static MusicManager mInstance;

	public AudioClip[] levelMusic;
	public float globalVolume = 1;
	private AudioSource musicAudioSource;
	private bool mIsOn = true;

	void Awake()
	{
		// If there's already an instance, this one and its game object go away.
		if (mInstance != null && mInstance != this)
		{
			Debug.Log("Destroying MusicManager");
			Destroy(this.gameObject);
			return;
		}
		mInstance = this;

		musicAudioSource = this.gameObject.GetComponent<AudioSource>();
		if (!musicAudioSource)
		{
			musicAudioSource = this.gameObject.AddComponent<AudioSource>();
		}
		musicAudioSource.loop = true;

		mIsOn = PlayerPrefs.GetString("musicIsOn", "true") == "true";
		globalVolume = PlayerPrefs.GetFloat("musicVolume", 1);
		musicAudioSource.volume = globalVolume;
		DontDestroyOnLoad(this.gameObject);
	}

	//Static instance of MusicManager which allows it to be accessed by any other script.
	public static MusicManager GetInstance()
	{
		return mInstance;
	}

	/// <summary>
	/// Loops the clip from its start, unless it is the one already playing.
	/// </summary>
	public void SwapMusic(AudioClip audioClip)
	{
		if (musicAudioSource.clip == audioClip && musicAudioSource.isPlaying)
		{
			return;
		}
		Debug.Log("MusicManager::SwapMusic " + audioClip);
		musicAudioSource.Stop();
		musicAudioSource.clip = audioClip;
		musicAudioSource.volume = globalVolume;
		if (audioClip && mIsOn)
		{
			musicAudioSource.Play();
		}
	}

	//Stops the music
	public void StopMusic()
	{
		if (musicAudioSource.isPlaying)
		{
			musicAudioSource.Stop();
		}
	}

	// Sent by the volume sliders with a value from 0 to 100.
	void OnMusicVolumeChanged(float volume)
	{
		globalVolume = volume / 100f;
		musicAudioSource.volume = globalVolume;
		PlayerPrefs.SetFloat("musicVolume", globalVolume);
	}

	public bool IsOn()
	{
		return mIsOn;
	}

	// Turning on resumes the current clip from its start; the choice is kept as "true" or "false".
	public void TurnOn(bool shouldTurnOn)
	{
		mIsOn = shouldTurnOn;
		PlayerPrefs.SetString("musicIsOn", mIsOn ? "true" : "false");
		if (!mIsOn)
		{
			StopMusic();
		}
		else if (musicAudioSource.clip && !musicAudioSource.isPlaying)
		{
			musicAudioSource.Play();
		}
	}
}
