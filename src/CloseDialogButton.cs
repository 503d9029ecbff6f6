/*
 * Once the button's zoom-out finishes, it hides the inspector-assigned dialog, first telling any
 * GenericDialogController on it to hide without animation.
 */
using UnityEngine;


public class CloseDialogButton : RubberButton {

    
    public GameObject dialog;
    
	public CloseDialogButton () {
	}
    
    public override void Start() {
        base.Start();
    }

    
    override public void HandleKeyDownFromNonTouch() {
        // Routes key presses through OnMouseDown so that they take the same path as a click.
        OnMouseDown();  //hack!
    }

    override public void DoneZoomOut() {
        Debug.Log("CloseDialogButton::OnMouseDown");
        
        
        GenericDialogController dialogController = dialog.GetComponent<GenericDialogController>();
        if (dialogController) {
            dialogController.ShowWithoutAnimation(false,null);
        }
        
        // The dialog is deactivated even when no controller component is found.
        dialog.SetActive(false);
        base.DoneZoomOut();
    }
    
    
}
