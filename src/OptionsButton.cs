/*
 * Options button that accepts every click and passes itself to its button handler when its
 * zoom-out finishes.
 */
using System;
using UnityEngine.UI;

public class OptionsButton : RubberButton
{
    public UnityEngine.GameObject optionsDialog;
    
    public override void Start()
    {
        base.Start();
    }

    public override void Awake()
    {
        base.Awake();

        // Searches by name only when nothing was assigned, and GameObject.Find returns null unless
        // an active OptionsDialog exists.
        if (!optionsDialog)
        {
            optionsDialog = UnityEngine.GameObject.Find("OptionsDialog");
        }
    }

    public override bool IsValidClick()
    {
        return true;
    }
    
    public override void DoneZoomOut()
    {
        UnityEngine.Debug.Log("OptionsButton:DoneZoomOut");
        GameScreenController gameScreenController = UnityEngine.Object.FindObjectOfType<GameScreenController>();
        mButtonHandler.HandleButtonClick(this);
    }
}
