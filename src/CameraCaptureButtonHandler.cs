/*
 * When the button named CameraButton is clicked, it looks for a CameraCapture on this object, or
 * else enables the CameraButton/ThumbCamera child and uses that child's CameraCapture, then
 * captures one frame under filename.
 */
using UnityEngine;

public class CameraCaptureButtonHandler : IButtonHandler
{
  public string filename = "CameraCaptureFile";
  
  public override void HandleButtonClick(GenericButton button)
  {
    if (button.name == "CameraButton")
    {
      CameraCapture cameraCapture = GetComponent<CameraCapture>();
      
      if (!cameraCapture)
      {
        if (transform.Find("CameraButton/ThumbCamera"))
        {
          transform.Find("CameraButton/ThumbCamera").gameObject.SetActive(true);
          cameraCapture = transform.Find("CameraButton/ThumbCamera").GetComponent<CameraCapture>();
        }
      }
      
      if (cameraCapture)
      {
        cameraCapture.filename = filename;
        cameraCapture.BeginCaptureOneFrame();
      }
    }
  }
}
