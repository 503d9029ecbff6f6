/*
 * Spins the object every frame by speed, in Euler degrees, and can randomize its starting Z angle.
 */
using UnityEngine;



public class RotationScript : MonoBehaviour
{
		public bool rotate;
		public Vector3 speed;
		private Transform myTransform;
		public bool shouldRandomizeStartingRotation = false;

		// Use this for initialization
		void Start ()
		{
				myTransform = transform;
				if (shouldRandomizeStartingRotation)
						myTransform.eulerAngles = new Vector3 (myTransform.eulerAngles.x, myTransform.eulerAngles.y, Random.Range (0, 360));
		}
	
		// Update is called once per frame
		void Update ()
		{
                // The rotation stops while the game is paused. Each step is per frame and not
                // scaled by deltaTime, so the speed follows the frame rate.
                if (!rotate || Time.timeScale <= 0) return;
				myTransform.Rotate (speed);
		}
}
