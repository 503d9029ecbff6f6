/*
 * A share button whose click handler only plays the shared button-click sound. Its Start defers to
 * ShareButton.
 */
using UnityEngine;

public class TwitterShareButton : ShareButton
{
    public TwitterShareButton()
    {
		
	}
	
	public override void Start()
    {
		base.Start ();
	}
	
	void OnEnable()
    {
	}

    public override void InvokeClickHandler()
    {
		SoundFxManager.GetInstance().Play (SoundFxManager.GetInstance().buttonClickSound);
	}
}
