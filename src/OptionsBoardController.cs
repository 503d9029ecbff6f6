using UnityEngine;

/**
* This is the controller for the Options Menu.
* Options Menu is the modal dialog on top of the board (options page) that can be displayed
will always be available (there's no point in restricting to in game/out game).
*/
public class OptionsBoardController : SectionController {
	public bool isDuringGame;
	
	
	public override void Start()
	{
		base.Start();
		UpdateValues();
		
		AdjustPosition();
		
		// During a game, reset is hidden; outside a game, restart and quit are hidden.
		if(isDuringGame)
		{
			GameObject resetGameButton=Util.FindInChildren(this.gameObject, "ResetGame");
			if(resetGameButton)
			{
				resetGameButton.gameObject.SetActive(false);
			}
		}
		else
		{
			GameObject restartButton=Util.FindInChildren(this.gameObject, "RestartButton");
			if(restartButton)
			{
				restartButton.gameObject.SetActive(false);
			}
			
			GameObject quitButton=Util.FindInChildren(this.gameObject, "QuitButton");
			if(quitButton)
			{
				quitButton.gameObject.SetActive(false);
			}
			
		}

		// The board starts hidden, and Show refreshes the values before it appears.
		Hide();
	}
		
	// Update the values displayed by the slider/toggle
	public void UpdateValues()
	{
		GameObject control=Util.FindInChildren(this.gameObject, "VibrationButton");
		if(control)
		{
			ToggleButton tb=control.GetComponent<ToggleButton>();
			tb.SetIsOn(LManager.GetEnableVibration());
		}
		
		float soundVolume=SoundFxManager.GetInstance().globalVolume;
		SoundFxManager.GetInstance().SetGlobalVolume(soundVolume);
		float musicVolume=MusicManager.GetInstance().globalVolume;
		Debug.Log (string.Concat("globalSoundVolume=", soundVolume, " globalMusicVolume=", musicVolume));

		control=Util.FindInChildren(this.gameObject, "SoundVolume");
		if(control)
		{
			SliderBar sb=control.GetComponent<SliderBar>();
			// The volume is scaled by 100 and rounded, so 0.42 becomes 42.
			sb.SetValue(Mathf.RoundToInt(soundVolume*100));
		}

		control=Util.FindInChildren(this.gameObject, "MusicVolume");
		if(control)
		{
			SliderBar sb=control.GetComponent<SliderBar>();
			sb.SetValue(Mathf.RoundToInt(musicVolume*100));
		}
	}
	
	public override void Show()
	{
		UpdateValues();
		base.Show();
	}
	
	public void Show(bool shouldShow)
	{
		if(shouldShow)
			Show();
		else
			Hide();
	}
	
	public override void Awake()
	{
		base.Awake();
		
		// Buttons with no handler are routed to the first ScreenController found. Handlers already
		// set are kept.
		ScreenController sc=(FindObjectOfType(typeof(ScreenController))) as ScreenController;
		
		GenericButton button;
		
		// RestartButton, CloseOptionsDialogButton and QuitButton must exist under this board when
		// Awake runs.
		GameObject buttonObject=Util.FindInChildren(this.gameObject, "RestartButton");
		button=buttonObject.GetComponent<GenericButton>();
		if(button && !button.mButtonHandler)
		{
			button.mButtonHandler=sc;
		}

		buttonObject=Util.FindInChildren(this.gameObject, "CloseOptionsDialogButton");
		button=buttonObject.GetComponent<GenericButton>();
		if(button && !button.mButtonHandler)
		{
			button.mButtonHandler=sc;
		}

		buttonObject=Util.FindInChildren(this.gameObject, "QuitButton");
		button=buttonObject.GetComponent<GenericButton>();
		if(button && !button.mButtonHandler)
		{
			button.mButtonHandler=sc;
		}

	}
	
	public override void Update()
	{
		// Check if there's resolution change, then we need to relayout the GUI's position
		if(lastScreenWidth!=Screen.width || lastScreenHeight!=Screen.height)
		{
			AdjustPosition();
		}
	}
	
	public override void HandleButtonClick(GenericButton button)
	{
		if(UIEvents.instance.visibleDialogCount>0) // need this because sometimes during a resize event, we may get 2 updates which would anger our tweener
		{
			return;
		}
		
		Debug.Log (string.Concat("SectionController::HandleButtonClick ", button.name, " clicked"));
		
		if(button.name=="QuitButton") // We won't be needing this "regular" way of going back when you're in a level, so I will use this button as a more general way of going back
		{
			MusicManager.GetInstance().StopMusic();
			LoadingScreenController.nextSceneName="TitleScene";
			// LoadingScene reads nextSceneName, so it must be set before this load.
			Application.LoadLevel("LoadingScene");
		}
		
		if(button.name=="RestartButton")
		{
			MusicManager.GetInstance().StopMusic();
			// Restart reloads the current scene by its name through the loading scene.
			LoadingScreenController.nextSceneName=Application.loadedLevelName;
			Application.LoadLevel("LoadingScene");
		}
		
		if(button.name=="ResetGameButton")
		{
			UIEvents uiEventsController=FindObjectOfType(typeof(UIEvents)) as UIEvents;
			uiEventsController.ShowResetGameConfirmDialog();
		}
		
		if(button.name=="VibrationButton")
		{
			ToggleButton tb=button.GetComponent<ToggleButton>();
			// The stored setting follows the toggle's state after the click.
			LManager.SetEnableVibration(tb.IsOn());
		}
	}
	
	public override void  Deactivate ()
	{

	}
	
	public void AdjustPosition()
	{
		lastScreenWidth=Screen.width;
		lastScreenHeight=Screen.height;
	}
	
}
