/*
 * Keeps this object's y on the bottom edge of the camera's view while keeping its x and z. Update
 * checks the screen size and the orthographic camera size every frame, and calls AdjustPositions
 * when either differs from the values it last recorded.
 */
using UnityEngine;

public class FPStickToBottom : MonoBehaviour
{
    public float lastScreenWidth;
    public float lastScreenHeight;
    public float lastCameraOrthographicSize;
    public Camera targetCamera;

    public FPStickToBottom()
    {
    }

    public void AdjustPositions()
    {
        if (!targetCamera) {
            targetCamera = Camera.main;
        }

        // Bottom-right screen corner, projected 20 units in front of the camera; only its y is
        // used, as the height of the bottom edge.
        Vector3 bottomRight = targetCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0.0f, 20f));
        Vector3 topLeft = targetCamera.ScreenToWorldPoint(new Vector3(0.0f, Screen.height, 20f));
        Vector3 center = targetCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 20f));
        this.lastScreenWidth = Screen.width;
        this.lastScreenHeight = Screen.height;
        this.lastCameraOrthographicSize = targetCamera.orthographicSize;
        this.transform.position = new Vector3(this.transform.position.x, bottomRight.y, this.transform.position.z);
    }

    public void Update()
    {
        if (this.lastScreenWidth != Screen.width || this.lastScreenHeight != Screen.height) {
            this.AdjustPositions();
        }

        if (this.targetCamera.orthographic && this.lastCameraOrthographicSize != this.targetCamera.orthographicSize) {
            this.AdjustPositions();
        }
    }
}
