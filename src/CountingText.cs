/*
 * Counts an integer from an initial to a target value over a set time by driving an iTween ValueTo
 * on this object, whose update callback writes prefix, value and suffix to the text and ticks the
 * counting sound only when the rounded value changes. When the tween completes, the count is
 * forced onto the target and each registered listener still alive receives OnCountingCompleted
 * with this component. Text goes to whichever of the three text components the object has.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts a number up with iTween, ticking a sound on each new value and writing prefix + value +
/// suffix to its text; listeners get OnCountingCompleted(this) when the count ends.
/// </summary>
public class CountingText : MonoBehaviour
{
  public AudioClip countingAudioClip;
  public string prefix = string.Empty;
  public string suffix = string.Empty;
  public float timeInSeconds;

  public int currentValue;
  public int targetValue;

  protected TextMeshPro textTMP;
  protected TextMesh textMesh;
  protected EasyFontTextMesh textETM;

  /// <summary>
  /// AddListener ignores duplicates, and destroyed listeners are skipped when notifying.
  /// </summary>
  private List<GameObject> listeners = new List<GameObject>();

  public virtual void Awake()
  {
    FindTextComponents();
  }

  void FindTextComponents()
  {
    textTMP = GetComponent<TextMeshPro>();
    textMesh = GetComponent<TextMesh>();
    textETM = GetComponent<EasyFontTextMesh>();
  }

  public void AddListener(GameObject listener)
  {
    if (!listeners.Contains(listener))
    {
      listeners.Add(listener);
    }
  }

  public void StartCounting(int initial, int target, float timeInSeconds, string suffix)
  {
    Debug.Log("CountingText::StartCounting " + name + " from " + initial + " to " + target);
    this.currentValue = initial;
    this.targetValue = target;
    this.timeInSeconds = timeInSeconds;
    this.suffix = suffix;
    SetText(prefix + initial + suffix);

    // This stops every tween on the object, so an earlier count cannot keep firing callbacks
    // alongside the new one.
    iTween.Stop(gameObject);
    iTween.ValueTo(gameObject, iTween.Hash(
      "from", (float)initial, "to", (float)target,
      "time", timeInSeconds, "onupdatetarget", gameObject, "onupdate", "onTweenUpdateCallBack",
      "oncomplete", "onTweenCompleteCallBack"));
  }

  protected void onTweenUpdateCallBack(float newValue)
  {
    // For example, 2.4 rounds to 2 and 2.6 to 3, so the sound ticks once per whole number.
    int value = Mathf.RoundToInt(newValue);
    if (value == currentValue)
    {
      return;
    }
    currentValue = value;
    if (countingAudioClip && SoundFxManager.GetInstance())
    {
      SoundFxManager.GetInstance().Play(countingAudioClip);
    }
    SetText(prefix + value + suffix);
  }

  protected virtual void onTweenCompleteCallBack()
  {
    // Makes sure the number count ends on its target, whatever the last update was.
    if (currentValue != targetValue)
    {
      onTweenUpdateCallBack(targetValue);
    }
    Debug.Log("CountingText::onTweenCompleteCallBack " + name + " listeners=" + listeners.Count);
    // This iterates over a copy, so a listener calling AddListener from its handler cannot
    // invalidate the enumeration.
    foreach (GameObject listener in listeners.ToArray())
    {
      if (listener)
      {
        listener.SendMessage("OnCountingCompleted", this, SendMessageOptions.DontRequireReceiver);
      }
    }
  }

  public void SetText(string text)
  {
    // If no text component is cached, as when this runs before Awake, the lookup is retried.
    if (!textTMP && !textMesh && !textETM)
    {
      FindTextComponents();
    }
    if (textTMP)
    {
      textTMP.text = text;
    }
    if (textMesh)
    {
      textMesh.text = text;
    }
    if (textETM)
    {
      textETM.Text = text;
    }
  }
}
