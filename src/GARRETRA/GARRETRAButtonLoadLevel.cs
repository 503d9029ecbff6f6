using UnityEngine;
using System.Collections;

//attached to a button, on mouse down, it plays a sound and after a delay loads the level named 'levelName'

namespace GARRETRA{

	public class GARRETRAButtonLoadLevel : MonoBehaviour {
		
		private Transform thisTransform;
		
		public string levelName;
		
		// sound attributes
		public float delay=0.5f;//delay between the mouse down and loading the level 
		public AudioClip soundClick;
		public Transform soundSource;
		
		// initialize
		public void Start () {
			thisTransform = transform;
		}
		
		// load level on mouse down
		public IEnumerator OnMouseDown () {
			//play sound
			if (soundSource && soundSource.GetComponent<AudioSource>()) {
				SoundFxManager.GetInstance().Play(soundClick);
			}	
			// WaitForSeconds uses scaled time, so a paused game (scale 0) would never load.
			if ( Time.timeScale != 1f ) {
				Time.timeScale = 1f;
			}
			yield return StartCoroutine (WaitASec(delay));
			// With no name, the sound and delay still happen but nothing loads.
			if (!string.IsNullOrEmpty(levelName)) {
				Application.LoadLevel(levelName);
			}
		}

		public IEnumerator WaitASec ( float time ) {
			yield return new WaitForSeconds (time);
		}

	}
}
