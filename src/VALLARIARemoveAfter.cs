/*
 * Destroys its GameObject once removeAfter seconds have passed.
 */
using UnityEngine;

public class VALLARIARemoveAfter : MonoBehaviour {

	public float removeAfter = 1;

	public void Update()
	{
		removeAfter -= Time.deltaTime;
		if (removeAfter <= 0)
		{
			Destroy(gameObject);
		}
		
	}
}
