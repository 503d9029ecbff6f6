/*
 * Keeps an on/off flag for a GenericButton and shows the onState or the offState object to match
 * it. A mouse release or non-touch key press flips the flag, notifies the container plane and the
 * button handler, then refreshes the visuals.
 */
using UnityEngine;

public class ToggleButton : GenericButton
{
	protected bool isOn;
	
	public GameObject onState;
	public GameObject offState;

    public ToggleButton()
    {
		
	}
	
	public bool IsOn()
    {
		return isOn;
	}

    /// <summary>
    /// Either state object may be absent; any that is present is shown only when it matches the
    /// flag.
    /// </summary>
    public virtual void SetIsOn(bool isOn)
    {
		this.isOn = isOn;
		
		if (onState)
        {
			onState.SetActive(isOn);
		}
		
		if (offState)
        {
			offState.SetActive(!isOn);
		}
	}

    public override void Awake()
    {
		// Unassigned state objects fall back to children named On and Off, looked up before the
		// base Awake runs.
		if (!onState)
        {
			onState = transform.Find("On").gameObject;
		}

		if (!offState)
        {
			offState = transform.Find("Off").gameObject;
		}
		
		base.Awake ();
	}
	
	public override void Start()
    {
		Debug.Log("ToggleButton::Start");
		base.Start ();
	}

	public override void OnMouseUp()
    {
		Debug.Log ("ToggleButton::OnMouseUp");
		// The flag flips before the handler runs, so IsOn already returns the new value there,
		// while the visuals change only at SetIsOn.
		isOn = !isOn;
		
		if (mContainerPlane) {
			mContainerPlane.MouseUpFromButton();
		}
		
		if (mButtonHandler) {
			mButtonHandler.HandleButtonClick(this);
		}
		
		mIsClicked = IsValidClick ();
		
		SetIsOn (isOn);

		Debug.Log("ToggleButton::OnMouseUp mIsClicked="+mIsClicked);
		
		SoundFxManager.GetInstance().Play (SoundFxManager.GetInstance().buttonClickSound);

		HideDownState ();
	}

    public override void HandleKeyDownFromNonTouch()
    {
		isOn = !isOn;
	
		if (mContainerPlane)
        {
			mContainerPlane.MouseUpFromButton();
		}
		
		if (mButtonHandler)
        {
			mButtonHandler.HandleButtonClick(this);
		}
		
		SetIsOn (isOn);
		
		SoundFxManager.GetInstance().Play (SoundFxManager.GetInstance().buttonClickSound);
	}
}
