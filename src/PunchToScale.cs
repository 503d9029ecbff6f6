using UnityEngine;

/// <summary>
/// Draws attention to a button with a scale punch that springs back to its size.
/// </summary>
public class PunchToScale : MonoBehaviour
{
  private Vector3 originalScale;
  private bool hasOriginalScale = false;

  public void StartPunching(Vector3 amount)
  {
    if (!hasOriginalScale)
    {
      originalScale = transform.localScale;
      hasOriginalScale = true;
    }
    // A running punch is cut short and the size restored, so repeated calls never stack.
    iTween.Stop(gameObject);
    transform.localScale = originalScale;
    iTween.PunchScale(gameObject, amount, 1.0f);
  }
}
