/*
 * Generic button that overrides InvokeClickHandler with an empty body, so that step does nothing
 * for this button.
 */
using UnityEngine;

public class ShareButton : GenericButton
{
    #region private member data
    #endregion

    #region public member data
    #endregion

    #region public member functions
    public override void Start()
    {
        Debug.Log("ToggleButton::Start");
        base.Start();
    }
    #endregion

    #region implements IButtonHandler

    public override void InvokeClickHandler()
    {
    }
    #endregion
}
