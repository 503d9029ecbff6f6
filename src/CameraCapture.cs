using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Saves the camera's next rendered frame as a PNG named after filename.
/// </summary>
public class CameraCapture : MonoBehaviour
{
  public string filename = "CameraCaptureFile";

  public void BeginCaptureOneFrame()
  {
    Debug.Log("CameraCapture::BeginCaptureOneFrame " + filename);
    StartCoroutine(CaptureOneFrame());
  }

  IEnumerator CaptureOneFrame()
  {
    // The frame can be read only once it has been rendered.
    yield return new WaitForEndOfFrame();

    Texture2D texture = new Texture2D(Screen.width, Screen.height);
    texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
    texture.Apply();
    byte[] bytes = texture.EncodeToPNG();
    Destroy(texture);

    string path = filename.EndsWith(".png") ? filename : filename + ".png";
    File.WriteAllBytes(path, bytes);
    Debug.Log("CameraCapture::CaptureOneFrame wrote " + path + " (" + bytes.Length + " bytes)");
  }
}
