// Stand-in for Unity UI (UnityEngine.UI) and its events (UnityEngine.Events): the controls hold their
// values; a scene binds them to handlers through onClick, as Unity's inspector does.
using System.Collections.Generic;

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  /// <summary>A list of handlers called in the order they were added.</summary>
  public class UnityEvent
  {
    readonly List<UnityAction> mListeners = new List<UnityAction>();

    public void AddListener(UnityAction call) { mListeners.Add(call); }

    public void Invoke()
    {
      foreach (UnityAction call in mListeners.ToArray()) call();
    }
  }
}

namespace UnityEngine.UI
{
  using UnityEngine.Events;

  /// <summary>A UI text label.</summary>
  public class Text : MonoBehaviour
  {
    public string text = "";
  }

  /// <summary>A UI image; fillAmount (0 to 1) is how much of it is drawn.</summary>
  public class Image : MonoBehaviour
  {
    float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
  }

  /// <summary>A UI button; a click runs onClick.</summary>
  public class Button : MonoBehaviour
  {
    public UnityEvent onClick = new UnityEvent();
  }

  /// <summary>A UI slider: value kept between 0 and maxValue.</summary>
  public class Slider : MonoBehaviour
  {
    public float maxValue = 1f;
    float mValue;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, maxValue); } }
  }
}
