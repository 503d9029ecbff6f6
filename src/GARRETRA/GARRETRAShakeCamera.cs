/*
 * Shakes the main camera around a stored origin by a random per-axis offset up to strength. Each
 * frame, strength shrinks by decay, and once shakeTime runs out the camera snaps back and shaking
 * stops. StartShake restores the strength and duration captured in Start, so Start must run first.
 */
using UnityEngine;
using System.Collections;

namespace GARRETRA
{
	
	public class GARRETRAShakeCamera : MonoBehaviour 
	{
		Transform thisTransform;
		public Vector3 cameraOrigin;
		public Vector3 strength;
		Vector3 strengthDefault;
		float shakeTimeDefault;
		public bool playOnAwake = true;
		public float decay = 0.8f;
		public float shakeTime = 1.0f;
		public float delay;
		public bool isShaking;
		
		public IEnumerator Start () 
		{
			thisTransform = transform;	
				
			strengthDefault = strength;
			shakeTimeDefault = shakeTime;
			
			if (playOnAwake) 
			{
				yield return StartCoroutine (WaitASec (delay));
				StartShake();
			}
		}
		
		public void Update ()
		{
			if (isShaking)
			{
				if (shakeTime > 0.0f)
				{
					shakeTime -= Time.deltaTime;
					Vector3 shakePosition = Camera.main.transform.position;		
					// Offsets are taken from cameraOrigin, not from the current position, so
					// repeated frames never drift.
					shakePosition.x = cameraOrigin.x + Random.Range(-strength.x, strength.x);
					shakePosition.y = cameraOrigin.y + Random.Range(-strength.y, strength.y);
					shakePosition.z = cameraOrigin.z + Random.Range(-strength.z, strength.z);
					Camera.main.transform.position = shakePosition;
					// Decay applies per frame, not per second: with 0.8, strength after 10 frames
					// is about 0.11 of its start.
					strength *= decay;
				}
				else if(Camera.main.transform.position != cameraOrigin)
				{
					shakeTime = 0.0f;
					Camera.main.transform.position = cameraOrigin;
					isShaking = false;
				}
			}
		}
		
		public void StartShake()
		{
			isShaking = true;
			strength = strengthDefault;
			shakeTime = shakeTimeDefault;
		}
		
		public IEnumerator WaitASec (float time)
		{
			yield return new WaitForSeconds (time);
		}
	}
}
