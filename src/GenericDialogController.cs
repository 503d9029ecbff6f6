using TMPro;
using UnityEngine;

/// <summary>
/// Dialog base: rests hidden at its scene position and slides to the origin to show. While shown it
/// is the one visible dialog that ButtonController lets through.
/// </summary>
public class GenericDialogController : SectionController
{
  public static bool isDialogVisible = false;
  public static GenericDialogController currentlyVisibleDialog = null;

  public DialogClosedTouchFunction dialogClosedFunction = new DialogClosedTouchFunction();
  public GameObject mContinueButton;

  public override void Awake()
  {
    base.Awake();
    // The scene position is the hidden one, so a dialog starts out not visible.
    isVisible = false;
    isFirstAction = false;
  }

  public virtual void Show(bool shouldShow, bool shouldAdjustPosition)
  {
    Debug.Log("GenericDialogController::Show " + name + " shouldShow=" + shouldShow);
    if (shouldAdjustPosition)
    {
      AdjustPositions();
    }
    if (shouldShow)
    {
      SlideToShow();
    }
    else
    {
      SlideToHide();
    }
  }

  public override void Hide()
  {
    SlideToHide();
  }

  public virtual void SlideToShow()
  {
    gameObject.SetActive(true);
    MarkVisible(true);
    ActivateButtonController();
    iTween.Stop(gameObject);
    // Unscaled, so a dialog still slides in while the game is paused at time scale 0.
    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, initialPosition.z), "time", 0.5f, "ignoretimescale", true,
      "easetype", iTween.EaseType.easeOutBack, "oncomplete", "onShowingAnimationCompleted", "oncompletetarget", gameObject));
  }

  public virtual void SlideToHide()
  {
    MarkVisible(false);
    iTween.Stop(gameObject);
    if (!gameObject.activeInHierarchy)
    {
      // An inactive dialog runs no tween, so it is put back at once.
      transform.position = initialPosition;
      return;
    }
    iTween.MoveTo(gameObject, iTween.Hash("position", initialPosition, "time", 0.5f, "ignoretimescale", true,
      "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "onDoneHiding", "oncompletetarget", gameObject));
  }

  /// <summary>
  /// Places the dialog at once, shown at the origin or hidden at its scene position; a text, when
  /// given, is set as the message.
  /// </summary>
  public virtual void ShowWithoutAnimation(bool shouldShow, string text)
  {
    iTween.Stop(gameObject);
    MarkVisible(shouldShow);
    if (shouldShow)
    {
      gameObject.SetActive(true);
      transform.position = new Vector3(0, 0, initialPosition.z);
      ActivateButtonController();
    }
    else
    {
      transform.position = initialPosition;
    }
    if (text != null)
    {
      SetText(text);
    }
  }

  public virtual void onShowingAnimationCompleted()
  {
    onDoneShowing();
  }

  /// <summary>
  /// Writes the message to the child named "Text" (or "MessageText"), whichever text component it
  /// has.
  /// </summary>
  public virtual void SetText(string text)
  {
    Transform textTransform = transform.Find("Text");
    if (!textTransform)
    {
      textTransform = transform.Find("MessageText");
    }
    if (!textTransform)
    {
      Debug.Log("GenericDialogController::SetText " + name + " has no Text child");
      return;
    }
    if (textTransform.GetComponent<TextMeshPro>())
    {
      textTransform.GetComponent<TextMeshPro>().text = text;
    }
    if (textTransform.GetComponent<TextMesh>())
    {
      textTransform.GetComponent<TextMesh>().text = text;
    }
    if (textTransform.GetComponent<EasyFontTextMesh>())
    {
      textTransform.GetComponent<EasyFontTextMesh>().Text = text;
    }
  }

  public override void HandleButtonClick(GenericButton button)
  {
    Debug.Log("GenericDialogController::HandleButtonClick " + button.name);
    if (button.name == "OkButton" && isVisible)
    {
      SlideToHide();
    }
    // The closed callback goes to the tagged object when both a tag and a function name are set.
    if (dialogClosedFunction != null && dialogClosedFunction.targetTag != string.Empty && dialogClosedFunction.functionName != string.Empty)
    {
      GameObject target = GameObject.FindGameObjectWithTag(dialogClosedFunction.targetTag);
      if (target)
      {
        target.SendMessage(dialogClosedFunction.functionName, dialogClosedFunction.functionParameter, SendMessageOptions.DontRequireReceiver);
      }
    }
  }

  void MarkVisible(bool visible)
  {
    isVisible = visible;
    if (visible)
    {
      isDialogVisible = true;
      currentlyVisibleDialog = this;
      startDisplayTime = Time.time;
    }
    else if (currentlyVisibleDialog == this)
    {
      isDialogVisible = false;
      currentlyVisibleDialog = null;
    }
  }
}
