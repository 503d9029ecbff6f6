/*
 * Lost-level dialog that puts a message into an optional ExplanationText child and goes back to
 * the title scene through LoadingScene when QuitButton is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLevelDialogController : GenericDialogController
{
    public EasyFontTextMesh textETM;
    public override void Start()
    {
        base.Start();

        // If the child is missing, textETM keeps its Inspector value and Show skips the message
        // when that is null.
        if (transform.Find("ExplanationText"))
        {
            textETM = transform.Find("ExplanationText").GetComponent<EasyFontTextMesh>();
        }
    }

    public void SetMessage()
    {
    }

    public void Show(bool shouldShow, bool shouldAdjustPosition, string message)
    {
        base.Show(shouldShow, shouldAdjustPosition);

        buttonController.SetActiveButton(activeButton);

        if (textETM)
        {
            textETM.Text = message;
        }
    }

    public override void HandleButtonClick(GenericButton button)
    {
        Debug.Log("LostLevelDialogController HandleButtonClick");
        // Buttons are matched by GameObject name, and any other button is ignored.
        if (button.name == "QuitButton")
        {
            // The destination is set before switching to the intermediate LoadingScene.
            LoadingScreenController.nextSceneName = "TitleScene";
            Application.LoadLevel("LoadingScene");
        }
    }
}
