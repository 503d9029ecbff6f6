using UnityEngine;

/// <summary>
/// Tutorial dialog over the game. Each section is a child named after it; showing a section turns
/// on that child only, and closing the dialog resumes the game.
/// </summary>
public class TutorialDialogsController : GenericDialogController
{
  private GameObject currentSection;

  public virtual void Show(bool shouldShow, bool shouldAdjustPosition, string sectionName)
  {
    Debug.Log("TutorialDialogsController::Show sectionName=" + sectionName);
    if (shouldShow)
    {
      if (currentSection)
      {
        currentSection.SetActive(false);
      }
      currentSection = Util.FindInChildren(gameObject, sectionName);
      if (currentSection)
      {
        currentSection.SetActive(true);
      }
    }
    base.Show(shouldShow, shouldAdjustPosition);
  }

  public override void Hide()
  {
    bool wasVisible = isVisible;
    base.Hide();
    if (wasVisible)
    {
      GameEventManager.TriggerGameUnpause();
    }
  }

  public override void HandleButtonClick(GenericButton button)
  {
    Debug.Log("TutorialDialogsController::HandleButtonClick " + button.name);
    Hide();
  }
}
