/*
 * Rubber button that fires its click on press, without the scale pulse, and can show or hide a
 * child layer named SelectedState.
 */
using UnityEngine;

public class SelectableButton : RubberButton
{
    #region private member data
    #endregion

    #region public member data
    public Transform selectedStateLayer;
    #endregion

    #region public member functions
    public override void Awake()
    {
        base.Awake();
        // Find returns null when no such child exists, which is why Show and Hide test the layer
        // first.
        selectedStateLayer = transform.Find("SelectedState");
        HideSelectedState();
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }
    #endregion

    #region implements IButtonHandler
    public override void OnMouseDown()
    {
        Debug.Log("SelectableButton::OnMouseDown " + gameObject.name);
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        ZoomIn();
    }

    /// <summary>
    /// Because ZoomIn is virtual, the inherited OnMouseUp and key path also land here and call
    /// DoneZoomOut directly.
    /// </summary>
    public override void ZoomIn()
    {
        DoneZoomOut();
    }

    public void ShowSelectedState()
    {
        if (selectedStateLayer)
        {
            selectedStateLayer.gameObject.SetActive(true);
        }
    }

    public void HideSelectedState()
    {
        if (selectedStateLayer)
        {
            selectedStateLayer.gameObject.SetActive(false);
        }
    }
    #endregion
}
