/*
 * Runs timed punch-scale pulses with iTween. StartPulsating waits delayTime, then ScaleFirst
 * punches toward targetScale. When that tween completes, ScaleSecond punches back toward the
 * original scale and starts the wait again, which forms the cycle. A positive numberOfTimes turns
 * off looping and sets how many cycles run.
 */
using UnityEngine;
using System.Collections;

public class PulsationScript : MonoBehaviour
{
	public float delayTime = 2;
	public float speed;
	public bool shouldLoop = true;
	private Vector3 originalScale;
	public Vector3 targetScale;
	private Transform myTransform;

	public int numberOfTimes = 0;
	// Use this for initialization
	void Awake()
	{
        // This runs in Awake, so any positive count set in the Inspector overrides shouldLoop.
        if (numberOfTimes > 0)
        {
            shouldLoop = false;
        }
		originalScale = transform.localScale;
	}

	public void StartPulsating()
	{
		StartCoroutine(BlockWait());
	}

	IEnumerator BlockWait() 
	{
        if (!shouldLoop)
        {
            // The counter drops after each pulse. With numberOfTimes 2, the cycle pulses twice,
            // then finds 0 and ends the chain.
            if (numberOfTimes > 0)
            {
                yield return new WaitForSeconds(delayTime);
                ScaleFirst();
                numberOfTimes--;
            }
        }
        else
        {
            yield return new WaitForSeconds(delayTime);
            ScaleFirst();

        }
	}

	IEnumerator Pulsate(float frequency)
	{
		while (true)
		{
			float pulseDuration = Random.Range(0.5f, frequency / 2);
			iTween.PunchScale(gameObject, new Vector3(0.8f, 0.8f, 1f), pulseDuration);
			float timer = 0;
			while (timer < pulseDuration)
			{
				yield return 0;
				timer += Time.deltaTime;
			}
		}
	}

	void ScaleFirst()
	{
		// iTween calls ScaleSecond by name when the tween completes, so renaming that method
		// breaks the cycle.
		iTween.PunchScale(gameObject, iTween.Hash("time", speed, "x", targetScale.x, "y", targetScale.y, "delay", 0f, "oncomplete", 
		                                            "ScaleSecond"));
	}

	public void ScaleSecond()
	{
		iTween.PunchScale(gameObject, iTween.Hash("time", speed, "x", originalScale.x, "y", originalScale.y, "delay", 0f));
		StartCoroutine(BlockWait());
	}
}
