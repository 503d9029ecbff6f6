using TMPro;
using UnityEngine;

/// <summary>
/// Star (or text) on the results panel: glowing shows it with a punch and writes its message to
/// messageTMP; hiding takes it off the panel.
/// </summary>
public class EndStarScript : MonoBehaviour
{
  public string message = string.Empty;
  public TextMeshPro messageTMP;

  private Vector3 originalScale;
  private bool hasOriginalScale = false;

  public void StartGlowing()
  {
    Debug.Log("EndStarScript::StartGlowing " + name);
    gameObject.SetActive(true);
    if (messageTMP && !string.IsNullOrEmpty(message))
    {
      messageTMP.text = message;
    }
    KeepOriginalScale();
    // No iTween.Stop here: on a counting text it would also cut the count's own tween.
    iTween.PunchScale(gameObject, new Vector3(0.3f, 0.3f, 0.3f), 1.0f);
  }

  public void Hide()
  {
    KeepOriginalScale();
    iTween.Stop(gameObject);
    transform.localScale = originalScale;
    gameObject.SetActive(false);
  }

  void KeepOriginalScale()
  {
    if (!hasOriginalScale)
    {
      originalScale = transform.localScale;
      hasOriginalScale = true;
    }
  }
}
