using UnityEngine;

//attached to a button, on mouse down, it will send a message of function name ("functionName") to the target GameObject("target") 
// with a parameter of float value 'functionParameter'

namespace GARRETRA{
	public class GARRETRAButtonFunction : MonoBehaviour {
		public string buttonName=string.Empty;
		
		private Transform thisTransform;
		
		public Transform functionTarget;
		public string functionName;
		public float functionParameter=0f;
		
		// sound attributes
		public AudioClip soundClick;
		public Transform soundSource;
		
		// initialize
		public void Start () {
			thisTransform = transform;
		}
		
		// execute function when the named button is pressed
		public void Update () {
			// An empty name means click only, so no named input is polled.
			if (buttonName!=string.Empty) {
				// Detect if the button is down
				if (Input.GetButtonDown(buttonName)){
					ExecuteFunction();
				}
			}
		}
		
		// execute function on mouse down
		public void OnMouseDown () {
			ExecuteFunction();
		}
		
		/// <summary>
		/// Shared by click and named input. Sound plays only when soundSource has an AudioSource,
		/// and the message needs both a name and a target.
		/// </summary>
		public void ExecuteFunction () {
			// play sound
			if (soundSource && soundSource.GetComponent<AudioSource>()) {
				SoundFxManager.GetInstance().Play(soundClick);
			}	

			// send message to function target. 
			// we call this method instead of using target.function() so the target script won't 
			// have to be attached to the GUI object
			if (!string.IsNullOrEmpty(functionName) && functionTarget) {
				// Calls every matching method on the target's components; with no receiver, Unity
				// logs an error.
				functionTarget.SendMessage(functionName, functionParameter);
			}
		}
	}
}
