/*
 * A dialog that slides in with the given text when shown and slides out when its OkButton is
 * clicked, then passes every click to the base dialog handler.
 */
using UnityEngine;
using UnityEngine.Events;

public class CantPlayLevelDialogController : GenericDialogController
{
  public override void Start()
  {
    base.Start();
  }

  public override void Awake()
  {
    base.Awake();
  }

  public virtual void Show(bool shouldShow, bool shouldAdjustPosition, string text)
  {
    SlideToShow();
    
    SetText(text);
  }

  public override void HandleButtonClick(GenericButton button)
  {
    if (button.name == "OkButton")
    {
      SlideToHide();
    }

    base.HandleButtonClick(button);
  }
}
