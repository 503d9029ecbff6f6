/*
 * Stores the screen width and height on wake, then re-stores them on any frame where either value
 * differs from the stored pair.
 */
using UnityEngine;

public class BackgroundOrientationHandler : MonoBehaviour {
    public int lastScreenWidth;
    public int lastScreenHeight;

    private void AdjustPosition() {
        lastScreenWidth = Screen.width;
        lastScreenHeight = Screen.height;
    }

    void Awake() {
        AdjustPosition();
    }

    void Update() {
        if (lastScreenWidth != Screen.width
            || lastScreenHeight != Screen.height) {  // Resolution changed!
            AdjustPosition();
        }
    }
}
