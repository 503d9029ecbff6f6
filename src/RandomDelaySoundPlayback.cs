/*
 * Plays a random clip from sounds through SoundFxManager again and again, each after a random
 * delay between the minimum and maximum.
 */
using UnityEngine;

public class RandomDelaySoundPlayback : MonoBehaviour
{
	public AudioClip[] sounds;
	public float initialDelayInSeconds = 0.0f;
	public float minDelayInSeconds = 5.0f;
	public float maxDelayInSeconds = 5.0f;


	// Use this for initialization
	void Start ()
	{
		// Every PlaySound call reschedules itself. With 3 clips, four chains run side by side: one
		// per clip plus the one at the initial delay.
		for (int i = 0; i < sounds.Length; i++)
		{
			float delay = Random.Range(minDelayInSeconds, maxDelayInSeconds);
			Invoke("PlaySound", delay);
		}
		Invoke ("PlaySound", initialDelayInSeconds);
	}
	
	void PlaySound(){
        // When inactive, the clip is skipped, but the next call is still scheduled.
        if (this.isActiveAndEnabled)
        {
            // The integer Range excludes its upper bound, so the index stays from 0 to Length-1.
            AudioClip clip = sounds[UnityEngine.Random.Range(0, sounds.Length)];
            SoundFxManager.GetInstance().Play(clip);
        }
		float delay = Random.Range(minDelayInSeconds, maxDelayInSeconds);
		Invoke("PlaySound", delay);
	}
}
