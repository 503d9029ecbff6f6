using UnityEngine;

/// <summary>
/// Ad-consent dialog. isVisible is true while it is active, so other buttons can ignore clicks made
/// through it.
/// </summary>
public class GDPRDialogController : MonoBehaviour
{
  public static bool isVisible = false;

  void OnEnable()
  {
    isVisible = true;
  }

  void OnDisable()
  {
    isVisible = false;
  }
}
