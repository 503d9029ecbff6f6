/*
 * Toggle that shows or hides the keypad canvas and stores the choice in PlayerPrefs under
 * keypadVisible.
 */
using UnityEngine;

public class KeypadToggleButton : ToggleButton {

    public GameObject keypadButtons;

	// Use this for initialization
	public override void Start () 
    {
        base.Start();
        // The keypad starts visible until the player hides it.
        SetIsOn(PlayerPrefs.GetInt("keypadVisible", 1) == 1);
	}

    public override void Awake()
    {

        base.Awake();
        // GameObject.Find sees only active objects, so the canvas must be active when Awake runs,
        // or TurnOnKeypad gets null.
        keypadButtons = GameObject.Find("EasyTouchControlsCanvas");
    }
    
    public override void SetIsOn(bool isOn)
    {
        base.SetIsOn(isOn);

        TurnOnKeypad(isOn);
    }

    public void TurnOnKeypad(bool shouldTurnOn)
    {
        // Every call, including the one from Start, writes the preference.
        PlayerPrefs.SetInt("keypadVisible", shouldTurnOn ? 1:0);
        keypadButtons.SetActive(shouldTurnOn);
    }
}
