/*
 * Extends the message dialog with a yes/no answer: showing resets it to no, each click records it,
 * then optionally messages a tagged object.
 */
using UnityEngine;

public class YesNoDialogController : MessageDialogController {

	public bool isYes;

	public override void Start () {
		base.Start ();		
	}
	
	public override void Awake()
	{
		base.Awake ();			
	}
	
	public override void Update () {
		base.Update ();		
	}
	
	public override void Show(bool shouldShow, bool shouldAdjustPosition, string text)
	{
		base.Show(shouldShow, shouldAdjustPosition, text);
		
		if(shouldShow)
		{
			isYes = false;
		}
	}
	
	public override void HandleButtonClick(GenericButton button)
	{
		Debug.Log("YesNoDialogController::HandleButtonClick " + button.name);
		
		if(button.name == "YesButton")
		{
			isYes = true;
		}
		else
		{
			isYes = false;	
		}
		// Only OkButton slides the dialog away; YesButton alone leaves it open.
		if(button.name == "OkButton" )
		{
			SlideToHide();
		}
		
		
			
		// Fires on any button click when both the tag and the function name are set.
		if(dialogClosedFunction.targetTag != string.Empty 
			&& dialogClosedFunction.functionName != string.Empty)
		{
			GameObject.FindGameObjectWithTag(dialogClosedFunction.targetTag)
				.SendMessage(dialogClosedFunction.functionName, dialogClosedFunction.functionParameter);
		}
	}
	
}
