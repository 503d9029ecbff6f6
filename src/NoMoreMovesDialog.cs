/*
 * Dialog with two TextMeshPro fields for peg counts that slides in with a message and slides out
 * on OkButton.
 */
using TMPro;
using UnityEngine;

public class NoMoreMovesDialog : GenericDialogController {

    public TextMeshPro bestNumberOfRemainingPegTMP;
    public TextMeshPro previousBestNumberOfRemainingPegTMP;

    // Use this for initialization
    public override void Start () 
    {
        base.Start();
    }

    public override void Awake()
    {
        // Both children must exist, and they are looked up before base.Awake runs.
        bestNumberOfRemainingPegTMP = transform.Find("BestNumberOfRemainingPegs").GetComponent<TextMeshPro>();
        previousBestNumberOfRemainingPegTMP = transform.Find("PreviousBestNumberOfRemainingPegs").GetComponent<TextMeshPro>();
        base.Awake();
    }

    virtual public void Show(bool shouldShow, bool shouldAdjustPosition, string text)
    {
        // Always slides in and sets the text; shouldShow and shouldAdjustPosition are not read.
        SlideToShow();

        SetText(text);
    }

    public override void HandleButtonClick(GenericButton button)
    {
        if (button.name == "OkButton")
        {
            SlideToHide();
        }
        
        // Every click, OkButton included, is also passed to the base handler.
        base.HandleButtonClick(button);
    }
}
