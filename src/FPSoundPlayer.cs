/*
 * Gets the shared sound effects manager on Start and forwards click sound requests to it.
 */
using UnityEngine;

public class FPSoundPlayer : MonoBehaviour {
    public SoundFxManager soundFXManager;
    public AudioClip soundEffect;
  
	public void Start() {
        soundFXManager = SoundFxManager.GetInstance();
    }

    public void PlayClickSound () {
        soundFXManager.PlayClickSound();

    }
}
