/*
 * Dialog that shows a message and hides itself on OkButton; after any button click it can also
 * send a configured message to a tagged object.
 */
using UnityEngine;

public class MessageDialogController : GenericDialogController {

    // Use this for initialization
    public override void Start () 
    {
        base.Start();
    }

    public override void Awake()
    {
        base.Awake();
    }
    
    // Update is called once per frame
    public override void Update () 
    {
        base.Update();
    }
    
    virtual public void Show(bool shouldShow, bool shouldAdjustPosition, string text)
    {
        base.Show(shouldShow, shouldAdjustPosition);

        // Text is set only when showing, so hiding keeps the old text.
        if (shouldShow)
        {
            SetText(text);
        }
    }

    public override void HandleButtonClick(GenericButton button)
    {
        Debug.Log("YesNoDialogController::HandleButtonClick " + button.name);
        if (button.name == "OkButton")
        {
            SlideToHide();
        }
        
        
        // With the default empty tag nothing is sent; otherwise the tagged object must exist, and
        // it receives functionName with functionParameter for every button, not only OkButton.
        if (dialogClosedFunction.targetTag != string.Empty  &&  dialogClosedFunction.functionName != string.Empty)
        {
            GameObject.FindGameObjectWithTag(dialogClosedFunction.targetTag).SendMessage(dialogClosedFunction.functionName, dialogClosedFunction.functionParameter);
        }
    }
    
}
