/*
 * Button that, on a valid release, plays a click sound and pulses its scale up 5% and back with
 * iTween, reporting the click to its handler only when the shrink ends. The chain runs ZoomIn,
 * onCompleteZoomIn, ZoomOut, onCompleteZoomOut and DoneZoomOut, linked by iTween oncomplete
 * callbacks named as strings.
 */
using UnityEngine;
using System.Collections;

public class RubberButton : GenericButton
{
    #region private member data
    private float mDelay = 0.1f;

    private Vector3 mOriginalScale = new Vector3();
    #endregion

    #region public member functions
    public override void Start()
    {
        base.Start();
        // Pulse targets come from this saved scale, so a click during a running pulse still
        // returns to the resting size.
        mOriginalScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
    }
    #endregion

    #region implements IButtonHandler
    public override void OnMouseUp()
    {
        Debug.Log("RubberButton::OnMouseUp " + gameObject.name);
        if (mContainerPlane)
        {
            mContainerPlane.MouseUpFromButton();
        }
        if (mButtonHandler)
        {
            mButtonHandler.HandleButtonPreClick(this);
        }
        isMouseDown = false;

        // The container and the pre-click handler are notified before this check; a refusing
        // container only stops the click itself.
        if (mContainerPlane && !mContainerPlane.ShouldAcceptButtonDown())
        {
            return;
        }

        mIsClicked = IsValidClick();
        Debug.Log("RubberButton::OnMouseUp mIsClicked=" + mIsClicked);
        if (mIsClicked)
        {
            ZoomIn();
            SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        }
    }

    /// <summary>
    /// Key presses skip the container check and IsValidClick, going straight to the pulse.
    /// </summary>
    public override void HandleKeyDownFromNonTouch()
    {
        if (mContainerPlane)
        {
            mContainerPlane.MouseUpFromButton();
        }
        if (mButtonHandler)
        {
            mButtonHandler.HandleButtonPreClick(this);
        }
        ZoomIn();
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
    }

    public virtual void ZoomIn()
    {
        Debug.Log("RubberButton::ZooomIn");
        float maxScaleFactor = 1.05f;
        float maxScaleTime = 0.15f;

        // Example: a resting x of 2 grows to 2.1 over 0.05 s; ignoretimescale keeps the pulse
        // running while Time.timeScale is 0.
        Hashtable scaleArgs = iTween.Hash("x", mOriginalScale.x * maxScaleFactor, "y", mOriginalScale.y * maxScaleFactor, "easetype", iTween.EaseType.easeInSine, "time", 0.05f, "ignoretimescale", true, "delay", 0, "oncomplete", "onCompleteZoomIn");
        iTween.ScaleTo(this.gameObject, scaleArgs);
    }

    /// <summary>
    /// Must keep this exact name, because iTween finds it through the oncomplete string.
    /// </summary>
    public void onCompleteZoomIn()
    {
        ZoomOut();
    }

    public virtual void ZoomOut()
    {
        Debug.Log("RubberButton::ZoomOut to mOriginalScale" + mOriginalScale);
        // animate it back to original scale

        float unZoomTime = 0.1f;
        Hashtable scaleArgs = iTween.Hash("x", mOriginalScale.x, "y", mOriginalScale.y, "easetype", iTween.EaseType.easeInSine, "time", unZoomTime, "ignoretimescale", true, "delay", 0, "oncomplete", "onCompleteZoomOut");
        iTween.ScaleTo(this.gameObject, scaleArgs);
    }

    public virtual void onCompleteZoomOut()
    {
        Debug.Log("RubberButton::onCompleteZoomOut()");
        DoneZoomOut();
    }

    public virtual void DoneZoomOut()
    {
        Debug.Log("RubberButton::DoneZoomOut()" + mOriginalScale + "Time.timeScale=" + Time.timeScale);
        // The click handler runs here, after about 0.15 s of animation, not at the moment of
        // release.
        HideDownState();
        if (mButtonHandler)
        {
            mButtonHandler.HandleButtonClick(this);
        }
    }
    #endregion
}
