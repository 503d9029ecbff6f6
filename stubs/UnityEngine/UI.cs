// Stand-in for Unity UI (UnityEngine.UI) and its events (UnityEngine.Events): the controls hold their
// values; a scene binds them to handlers through onClick and onValueChanged, as Unity's inspector does.
using System.Collections.Generic;

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public delegate void UnityAction<T0>(T0 arg0);

  /// <summary>A list of handlers called in the order they were added.</summary>
  public class UnityEvent
  {
    readonly List<UnityAction> mListeners = new List<UnityAction>();

    public void AddListener(UnityAction call) { mListeners.Add(call); }

    public void RemoveListener(UnityAction call) { mListeners.Remove(call); }

    public void RemoveAllListeners() { mListeners.Clear(); }

    public void Invoke()
    {
      foreach (UnityAction call in mListeners.ToArray()) call();
    }
  }

  /// <summary>A list of handlers taking one argument.</summary>
  public class UnityEvent<T0>
  {
    readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

    public void AddListener(UnityAction<T0> call) { mListeners.Add(call); }

    public void RemoveListener(UnityAction<T0> call) { mListeners.Remove(call); }

    public void RemoveAllListeners() { mListeners.Clear(); }

    public void Invoke(T0 arg0)
    {
      foreach (UnityAction<T0> call in mListeners.ToArray()) call(arg0);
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

  /// <summary>A UI slider: value kept between minValue and maxValue; a change runs onValueChanged.</summary>
  public class Slider : MonoBehaviour
  {
    public float minValue = 0f;
    public float maxValue = 1f;
    public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    float mValue;

    public float value
    {
      get { return mValue; }
      set
      {
        float v = Mathf.Clamp(value, minValue, maxValue);
        if (v == mValue) return;
        mValue = v;
        onValueChanged.Invoke(v);
      }
    }
  }
}
