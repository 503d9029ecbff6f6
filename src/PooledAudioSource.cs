using UnityEngine;

/// <summary>
/// AudioPool - PooledAudioSource
/// Keeps track of the individual bits of the custom audio system
/// Don't want to instantiate too many AudioSources, so it has to reuse them
/// </summary>
public class PooledAudioSource : MonoBehaviour {
    public AudioSource audioSource;
    public bool isAvailable = true;

    /// <summary>
    /// Inits the audio source component.
    /// </summary>
    public void Init() {
        // Must run once before any other method; each call adds another AudioSource.
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void Awake() {
        isAvailable = true;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Stops the Audio Source from playing
    /// </summary>
    public void Stop() {
        // A pending OnDonePlaying would otherwise free the source while its next sound plays.
        CancelInvoke("OnDonePlaying");
        isAvailable = true;
        audioSource.loop = false;
        audioSource.Stop();
    }

    /// <summary>
    /// Sets it up to play background music. The source will never become available
    /// </summary>
    /// <param name="audioClipToPlay"></param>
    /// <param name="volume"></param>
    public void Loop(AudioClip audioClipToPlay, float volume) {
        // No OnDonePlaying is scheduled, and one left from an earlier sound is cancelled, so the
        // source stays taken until Stop.
        CancelInvoke("OnDonePlaying");
        isAvailable = false;
        audioSource.loop = true;
        audioSource.pitch = 1;
        audioSource.volume = volume;
        audioSource.clip = audioClipToPlay;
        audioSource.Play();
    }

    public void Pause(bool shouldPause) {
        if (shouldPause) {
            audioSource.Pause();
        } else {
            audioSource.Play();
        }
    }

    public bool IsLooping() {
        // With no clip the loop flag is ignored and false is returned.
        if (audioSource.clip) {
            return audioSource.loop;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Play a sound. Then make the source available after its done
    /// </summary>
    /// <param name="audioClipToPlay"></param>
    public void Play(AudioClip audioClipToPlay) {
        isAvailable = false;
        audioSource.volume = 1;
        audioSource.loop = false;
        audioSource.pitch = 1;
        audioSource.clip = audioClipToPlay;
        audioSource.Play();
        // Frees 0.2 s after the clip's length, e.g. a 1.5 s clip frees at 1.7 s. Pitch is reset to
        // 1 so the length matches the play time.
        Invoke("OnDonePlaying", audioClipToPlay.length + 0.2f);
    }

    /// <summary>
    /// Play a sound. Then make the source available after its done
    /// </summary>
    /// <param name="audioClipToPlay"></param>
    public void PlayOnly(AudioClip audioClipToPlay) {
        // Keeps whatever volume and pitch the last call left.
        isAvailable = false;
        audioSource.loop = false;
        audioSource.clip = audioClipToPlay;
        audioSource.Play();
        Invoke("OnDonePlaying", audioClipToPlay.length + 0.2f);
    }

    /// <summary>
    /// Plays a sound with a specific volume.
    /// </summary>
    /// <param name="audioClipToPlay"></param>
    /// <param name="volume"></param>
    public void Play(AudioClip audioClipToPlay, float volume) {
        isAvailable = false;
        audioSource.loop = false;
        audioSource.volume = volume;
        audioSource.clip = audioClipToPlay;
        audioSource.pitch = 1;
        audioSource.Play();
        // Unlike the other Play, no 0.2 s margin is added.
        Invoke("OnDonePlaying", audioClipToPlay.length);
    }

    /// <summary>
    /// Sets the source back to available and clears its clip
    /// </summary>
    public void OnDonePlaying() {
        isAvailable = true;
        // Clearing the clip makes IsLooping report false.
        audioSource.clip = null;
        audioSource.loop = false;
        audioSource.pitch = 1;
    }
}
