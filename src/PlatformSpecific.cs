using UnityEngine;

/*
	Makes objects visible between different platform(kindle, android, etc)
*/
public class PlatformSpecific : MonoBehaviour 
{
	public bool android = false;
	public bool ios = false;
	public bool kindle = false;

	public PlatformSpecific()
	{
	}

	// Use this for initialization
	void Start () 
	{
		// Kindle-only objects are hidden everywhere but on a Kindle device.
		if (!android && kindle && !Util.IsKindle())
		{
			gameObject.SetActive(false);
		}

		// Anything not flagged kindle is hidden whenever the game runs on a Kindle device.
		if (!kindle)
		{
			if (Util.IsKindle())
				gameObject.SetActive(false);

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
