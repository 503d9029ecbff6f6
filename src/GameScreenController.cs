/*
 * Runs the in-game screen. Awake sets the static instance, finds the dialog controllers and
 * subscribes handlers to GameEventManager events. Start hides the options board, loads the best
 * score, sets up the full-screen unpause button, starts music and ads, then fires GameInitialize.
 * Pause saves Time.timeScale in mOriginalTimeScale and Unpause restores it; both can be reached
 * through the GamePause and GameUnpause events or by direct calls. Update shows the banner ad
 * again every 90 seconds, handles F1/F2 pausing, and opens or closes the tutorial and options
 * dialogs on back keys. The win and loss handlers hide controls, unpause, and use Invoke to
 * schedule interstitials or the lost-level dialog.
 */
using UnityEngine;
using System.Collections;


public class GameScreenController : ScreenController
{
	static Camera mainCamera=null;
	YesNoDialogController yesNoDialogController;

	public GameObject helpBoard;
	
	public GGUIButton unpauseButton;

	public GUIText scoreText;
	public GUIText scoreTextShadow;
	public GUIText bestScoreText;
	public GUIText coinText;
	public GUIText coinTextShadow;
	public int bestScore;
	
	public int numOfEnemiesKilled;

	public GameObject gameOverScreen;
	public GameObject gameOverText;
	public GameObject pausedText;
	/// <summary>
	/// Awake sets this, so the most recently woken controller replaces any earlier one; GameStart
	/// reads the score and coin texts through it.
	/// </summary>
	public static GameScreenController instance;

	public HealthBar distanceBar;

	public AudioClip highScoreSound;
	
	private LostLevelDialogController lostLevelDialogController;
	private EndLevelDialogController endLevelDialogController;
	private ArrayList monoStartedEventObjectNamesToWaitFor;
	private TutorialDialogsController tutorialDialogController;
	private OptionsBoardController optionsDialogController;

	public GameObject loadingMessage;

	private Camera guiCamera;
	
	/// <summary>
	/// Time of the last periodic banner re-show; it starts at 0, so the first periodic re-show
	/// comes once Time.time passes 90.
	/// </summary>
	private float lastBannerAdDisplayTime;
	
	/// <summary>
	/// Counter kept per instance; every third lost screen schedules an interstitial.
	/// </summary>
	public int numberOfLoses=0;
	public static int numberOfWins=0;
	private static int mNumberOfLoses=0;
	
	public override void Start()
	{
		// Clears the shared flag so the level starts with no dialog marked as open.
		GenericDialogController.isDialogVisible=false;
		
		Application.targetFrameRate=LManager.targetFrameRate;
		yesNoDialogController=FindObjectOfType<YesNoDialogController>();
		// The yes/no dialog is optional in the scene; when present it starts slid out of view.
		if (yesNoDialogController)
			yesNoDialogController.SlideToHide();
		
		AdjustPositions();

		SoundFxManager.GetInstance().StopAllSounds();

		Debug.Log("Input.touchCount="+Input.touchCount);
		
		Debug.Log("levelNo="+LevelManager.levelNo);

		if (!optionsDialogController)
			optionsDialogController=FindObjectOfType<OptionsBoardController>();
		// The options board is normally found in Awake and is searched for again only if still
		// missing; either way it starts hidden.
		if (optionsDialogController)
			optionsDialogController.Show(false);

		// GetInt returns 0 when no best score has been saved.
		bestScore=PlayerPrefs.GetInt("bestScore");
		gameOverScreen=GameObject.Find("GameOverScreen");
		gameOverText=GameObject.Find("GameOverText");
		pausedText=GameObject.Find("PausedText");
		
		// The unpause button is stretched over the whole screen, so once enabled any tap reaches
		// OnUnpauseButtonClicked; it starts disabled.
		if (GameObject.Find("UnpauseButton"))
		{
			unpauseButton=GameObject.Find("UnpauseButton").GetComponent<GGUIButton>();
			
			unpauseButton.OnMouseDownDelegate += OnUnpauseButtonClicked;
			
			unpauseButton.position=new Rect(0.0f, 0.0f, Screen.width, Screen.height);
			unpauseButton.enabled=false;
		}
		
		// Pairs with AddMonoObjectStartedToWaitFor in Awake; the
		// OnMonoAllObjectWaitingHadBeenStarted handler subscribed there is what triggers
		// GameStart.
		GameEventManager.TriggerMonoStartedEvent(gameObject);
		this.enabled=true;

		// A clip assigned to this screen takes priority; otherwise a random levelMusic entry is
		// played.
		if (musicAudioClip)
			MusicManager.GetInstance().SwapMusic(musicAudioClip);
		else
		{
			int musicIndex=Random.Range(0, MusicManager.GetInstance().levelMusic.Length);
			Debug.Log("musicIndex="+musicIndex);
			// Random.Range with int bounds excludes the upper bound, so 4 clips give 0 to 3; any
			// index outside the array falls back to 0.
			if (musicIndex>=MusicManager.GetInstance().levelMusic.Length || musicIndex<0)
				musicIndex=0;

			MusicManager.GetInstance().SwapMusic(MusicManager.GetInstance().levelMusic[musicIndex]);
		}

		SetupAds();
		ShowBannerAd(true);
		
		// Fired last, after music and ads are set up.
		GameEventManager.TriggerGameInitialize();
	}

public override void AdjustPositions()
{
		// Fits the main camera to 14:10 and caches GUICamera, which the help-button handling later
		// switches off and on.
		Util.FitAspectRatio(14f, 10f, Camera.main);
		if (!guiCamera)
			guiCamera=GameObject.Find("GUICamera").GetComponent<Camera>();
			
		Vector3 bottomLeft=guiCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 topLeft=guiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		
	if (Util.isTV())
	{
		// On TV builds the main camera's view is widened by adding 0.6 to its orthographic size;
		// Awake and Start both call this method.
		Camera.main.orthographicSize+=0.6f;
	}

		// Records the screen size this layout was computed for in the inherited fields.
		lastScreenWidth=Screen.width;
		lastScreenHeight=Screen.height;
}

	public void QuitCalledFromOptionDialog()
	{
	}
	
	public void YesNoDialogClosed()
	{
		// Either answer sends the player to the title scene by way of LoadingScene; nextSceneName
		// tells the loading screen where to go next.
		if (yesNoDialogController.isYes)
		{
			LoadingScreenController.nextSceneName="TitleScene";
			Application.LoadLevel("LoadingScene");
		}
		else
		{
			LoadingScreenController.nextSceneName="TitleScene";
			Application.LoadLevel("LoadingScene");
		}
	}
	
	public void OnMonoStartedEvent(GameObject myGameObject)
	{
		Debug.Log("onMonoStartedEvent "+myGameObject.name);
	}
	
	public void OnMonoAllObjectWaitingHadBeenStarted(GameObject myGameObject)
	{
		GameEventManager.TriggerGameStart();
	}
	
	public override void Awake()
	{
		// Registers this object as one to wait for; Start later reports it as started.
		GameEventManager.AddMonoObjectStartedToWaitFor(gameObject);
		GameEventManager.MonoAllObjectWaitingHadBeenStarted+=OnMonoAllObjectWaitingHadBeenStarted;
		
		instance=this;

		tutorialDialogController=FindObjectOfType(typeof(TutorialDialogsController)) as TutorialDialogsController;
		lostLevelDialogController=FindObjectOfType(typeof(LostLevelDialogController)) as LostLevelDialogController;
		endLevelDialogController=FindObjectOfType(typeof(EndLevelDialogController)) as EndLevelDialogController;
		optionsDialogController=FindObjectOfType(typeof(OptionsBoardController)) as OptionsBoardController;
		
		
		// Each handler is removed before being added, so a repeated Awake on the same object
		// leaves one subscription rather than two.
		GameEventManager.BoardCreated -=BoardCreated;
		GameEventManager.GameStart -=GameStart;
		GameEventManager.GameOverLost-=GameOverLost;
		GameEventManager.GameOverWin -=GameOverWin;
		GameEventManager.GameInitialize-=GameInitialize;
		GameEventManager.GamePause-=GamePause;
		GameEventManager.GameUnpause-=GameUnpause;
		GameEventManager.MonoStarted-=OnMonoStartedEvent;
		
		GameEventManager.BoardCreated +=BoardCreated;
		GameEventManager.GameStart+=GameStart;
		GameEventManager.GameOverLost+=GameOverLost;
		GameEventManager.GameOverWin +=GameOverWin;
		GameEventManager.GameInitialize+=GameInitialize;
		GameEventManager.GamePause += GamePause;
		GameEventManager.GameUnpause += GameUnpause;
		GameEventManager.MonoStarted+=OnMonoStartedEvent;
		
		monoStartedEventObjectNamesToWaitFor=new ArrayList();
		// Layout runs here and again in Start.
		AdjustPositions();
	}
	
	
	public void ShowTutorial(string sectionName)
	{
		// The section is marked as seen even when no tutorial controller exists, so
		// ShowOneTimeOnlyTutorial will skip it later.
		PlayerPrefs.SetInt("hasSeenTutorial_"+sectionName, 1);
		if (tutorialDialogController)
		{
			tutorialDialogController.Show(true, false, sectionName);
			// Pause only records the time scale and sets isPaused; it does not change
			// Time.timeScale itself.
			Pause();
		}
	}
	
	public void ShowOneTimeOnlyTutorial(string sectionName)
	{
		// A stored 0 (the default) means unseen; the key is written before showing, so each
		// section appears at most once per saved-preferences store.
		if (PlayerPrefs.GetInt("hasSeenTutorial_"+sectionName, 0)==0)
		{
			PlayerPrefs.SetInt("hasSeenTutorial_"+sectionName, 1);
			if (tutorialDialogController)
			{
				tutorialDialogController.Show(true, false, sectionName);
				Pause();
			}
		}
	}

	
	//Cleanup
	private void OnDisable()
	{
		// Mirrors the Awake subscriptions; disabling the component, as OnUnpauseButtonClicked
		// does, also runs this.
		GameEventManager.BoardCreated-=BoardCreated;
		GameEventManager.GameStart-=GameStart;
		GameEventManager.GameOverLost-=GameOverLost;
		GameEventManager.GameInitialize-=GameInitialize;
		GameEventManager.GameOverWin -=GameOverWin;
		GameEventManager.GamePause-=GamePause;
		GameEventManager.GameUnpause-=GameUnpause;
		GameEventManager.MonoStarted-=OnMonoStartedEvent;
	}
	
	private void GamePause()
	{
		Debug.Log("GameScreenController::Pause");
		Pause();
	}

	private void GameUnpause()
	{
		Debug.Log("GameScreenController::Unpause");
		Unpause();
	}

	
	private void OnDestroy()
	{
		// Calls GameEventManager.RemoveAllDelegates whenever this object is destroyed, including
		// on scene changes.
		GameEventManager.RemoveAllDelegates();
	}

	private void GameInitialize()
	{}

	public override void Update()
	{
		base.Update();
		// Time.time is scaled game time, so this 90-second timer does not advance while timeScale
		// is 0.
		if (Time.time-lastBannerAdDisplayTime>90)
		{
			lastBannerAdDisplayTime=Time.time;
			ShowBannerAd(true);
		}
		
		if (Input.GetKeyDown(KeyCode.F1))
		{
			GameEventManager.TriggerGamePause();
			// Only a positive scale is saved, so pressing F1 twice does not overwrite the saved
			// speed with 0.
			if (Time.timeScale>0)
				mOriginalTimeScale=Time.timeScale;
			Time.timeScale=0.0f;
		}
		else if (Input.GetKeyDown(KeyCode.F2))
		{
			GameEventManager.TriggerGameUnpause();
			// Restores the scale saved by F1 or by Pause.
			Time.timeScale=mOriginalTimeScale;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)|| Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.Home))
		{
			// Back keys close the tutorial first; otherwise they open or close the options board,
			// but not after a win or loss or while an end-level or lost-level dialog is visible.
			if (tutorialDialogController && tutorialDialogController.IsVisible())
			{
				tutorialDialogController.Hide();
			}
			else if (optionsDialogController && GameEventManager.state!=GameEventManager.GameStateGameOverWin && GameEventManager.state!=GameEventManager.GameStateGameOverLost)
			{
				if ((endLevelDialogController && endLevelDialogController.IsVisible()) || (lostLevelDialogController && lostLevelDialogController.IsVisible()))
					return;
				
				if (!optionsDialogController.IsVisible())
				{
					SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().popupOpenSound);
					optionsDialogController.Show(true);
				}
				else
				{
					// Stamps the click time on GameEventManager before the unpause event fires.
					GameEventManager.timeSinceLastClick=Time.time;
					GameEventManager.TriggerGameUnpause();
					optionsDialogController.Show(false);
				}
			}
		}
	}
	
	public override void HandleButtonClick(GenericButton button)
	{
		// The name checks are not exclusive, and every click is logged after them.
		if (button.name=="BackButton")
		{
				LoadingScreenController.nextSceneName="TitleScene";
				Application.LoadLevel("LoadingScene");
		}
		if (button.name=="ContinueLevelButton")
		{
				// Only advances the level number; no scene is loaded here.
				LevelManager.levelNo++;
		}
		if (button.name=="ContinueButton")
		{
		}
		if (button.name=="OptionsButton")
		{
			GameObject go=GameObject.Find("OptionsDialog");
			if (go)
			{
				OptionsBoardController sc=go.GetComponent<OptionsBoardController>();
				sc.Show(true);
				// With GamePause subscribed in Awake, this event comes back into GamePause and
				// Pause.
				GameEventManager.TriggerGamePause();
			}
		}
		if (button.name=="CloseOptionsDialogButton")
		{
			GameEventManager.TriggerGameUnpause();
			optionsDialogController.Show(false);
		}
		if (button.name=="HelpButton")
		{
			HelpBoardController sc=FindObjectOfType<HelpBoardController>();
			if (!sc)
			{
				// A board is made from the prefab only if none exists; the GUI camera is switched
				// off here and OnHelpScreenClosed switches it back on.
				GameObject go=(GameObject)UnityEngine.Object.Instantiate(helpBoard);
				guiCamera.gameObject.SetActive(false);
				sc=go.GetComponent<HelpBoardController>();
			}
			sc.HideAcknowledgementButton();
			// Places the board at the world origin.
			sc.gameObject.transform.position=new Vector3(0, 0, 0);
		}
		if (button.name=="QuitButton")
		{
			Application.LoadLevel("TitleScene");
		}

		Debug.Log("GamsScreenController::HandleButtonClick "+button.name);
	}

	public void OnHelpScreenClosed()
	{
		guiCamera.gameObject.SetActive(true);
	}

	public void OnAdColonyVideoFinished(bool isFinished)
	{
		Debug.Log("On Video Finished");
	}
 
	private void OnExitButtonClicked()
	{
		Debug.Log("OnExitButtonClicked");
		
		Application.Quit();
	}

	private void OnUnpauseButtonClicked()
	{
		Unpause();
		
		// Disabling the component during play stops its Update and, through OnDisable, drops its
		// event subscriptions.
		if (GameEventManager.state==GameEventManager.GameStatePlaying)
			enabled=false;
	}

	public void Pause()
	{
		Debug.Log("GameScreenController::Pause");
		// The isPaused guard keeps a repeated pause from overwriting the saved time scale;
		// enabling the component keeps Update running while paused.
		if (!isPaused)
		{
			this.enabled=true;
			mOriginalTimeScale=Time.timeScale;
			isPaused=true;
		}
	}
	
	public void Unpause()
	{
		Debug.Log("GameScreenController::Unpause mOriginalTimeScale="+mOriginalTimeScale);
		if (unpauseButton)
			unpauseButton.enabled=false;
		if (pausedText)
			pausedText.gameObject.SetActive(false);
		
		// The time scale is restored only if a pause was recorded; the unpause button and paused
		// text are hidden either way.
		if (isPaused)
		{
			isPaused=false;
		
			Time.timeScale=mOriginalTimeScale;
		}
	}
	
	private void BoardCreated()
	{}

	private void GameStart()
	{
		// Clears any pause and shows the score and coin texts through the static instance.
		Unpause();
		if (pausedText)
			pausedText.gameObject.SetActive(false);
		
		if (instance.scoreText)
			instance.scoreText.enabled=true;
		if (instance.scoreTextShadow)
			instance.scoreTextShadow.enabled=true;
		if (instance.coinText) 
			instance.coinText.enabled=true;
		if (instance.coinTextShadow)
			instance.coinTextShadow.enabled=true;
	}

	public void HideKeypadButtons()
	{
		GameObject keypadButtons=GameObject.Find("KeypadButtons");
		if (keypadButtons)
			keypadButtons.SetActive(false);
	}

	public void GameOverWin()
	{
		// Hides the keypad and options board before the win flow starts.
		HideKeypadButtons();
		if (optionsDialogController)
			optionsDialogController.Show(false);
		ShowGameWinScreen();
	}

	public void GameOverLost()
	{
		Debug.Log("GameScreenCOntroller::GameOverLost");
	}

	public void OnGameWinScreenClosed()
	{
	}
	
	public void ShowGameWinScreen()
	{
		if (GameObject.Find("OptionsButton"))
			GameObject.Find("OptionsButton").SetActive(false);
		
		Unpause();
		
		// Invoke delays use scaled time, so the interstitial appears two seconds of game time
		// later.
		Invoke("ShowInterstitial", 2.0f);
	}

	public void ShowGameLostScreen()
	{
		Debug.Log ("GameScreenController::ShowGameLostScreen");
		Unpause();
		if (optionsDialogController)
			optionsDialogController.Show(false);
			
		numberOfLoses++;
		// The count goes 1, 2, 3; on the third lost screen it resets to 0 and schedules an
		// interstitial.
		if (numberOfLoses>2)
		{
			numberOfLoses=0;
			Invoke("ShowInterstitial", 2.0f);
		}
		
		Debug.Log("positioning gameOverScreen"+gameOverScreen);
		Vector3 position=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0));
		// The lost dialog opens after one second, before the interstitial's two-second delay.
		Invoke("ShowLostLevelDialogAfterDelay", 1.0f);
	}
	
	public void ShowLostLevelDialogAfterDelay()
	{
		if (GameObject.Find("OptionsButton"))
			GameObject.Find("OptionsButton").SetActive(false);
		// Needs the LostLevelDialogController found in Awake; the options button is disabled first
		// so it cannot be pressed over the dialog.
		lostLevelDialogController.Show(true, false);
	}
}
