/*
 * Stub ad hooks: showing does nothing and loading always reports false.
 */
using UnityEngine;

public class AdBuddizController : MonoBehaviour {
    
	void Start ()
    {
        Debug.Log("AdBuddizController Not enabled");
    }

    public static void ShowFullscreen() {
	}

	public static bool IsFullscreenLoaded(){
		return false;
	}
}
