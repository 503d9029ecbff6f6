/*
 * Controls the help board, which appears over the title screen or is created over the game screen.
 * Awake caches the camera's bottom and top world edges. AdjustPositions uses those edges to set
 * the bottom bar on the screen edge and stack the scrolling panel under the top bar. Start hides
 * the board; Show activates it, lays it out again and scrolls to the top. Buttons and keys return
 * to the title menu when a TitleScreenController exists; otherwise closing notifies the
 * GameScreenController and destroys the board.
 */
using UnityEngine;

public class HelpBoardController:ScreenController
{
	public TitleScreenController screenController;
	public int pageCount=0;
	public GameObject nextButton;
	public GameObject prevButton;

	public Camera customCamera;

	/// <summary>
	/// Count of Show calls since the last interstitial.
	/// </summary>
	private int numberOfTimesShown=0;
	public override void Start()
	{
		
		base.Start();
		
		// A "Title" child, if present, is hidden.
		if (Util.FindInChildren(this.gameObject, "Title"))
			Util.FindInChildren(this.gameObject, "Title").SetActive(false);
		
		SwipingPlane swipingPlane=GameObject.Find("HelpScrollingPlane").GetComponent<SwipingPlane>();
				
		// The board stays inactive until Show or ShowWithoutTween.
		Hide();
	}
	
	public override void Awake()
	{

		// The inspector camera is used if set, otherwise GUICamera; the edges below come from
		// whichever camera is chosen.
		if (!customCamera)
			customCamera=GameObject.Find("GUICamera").GetComponent<Camera>();
		screenController=FindObjectOfType<TitleScreenController>();
		
		base.Awake();
		// Cached once, so AdjustPositions reuses these edges even if the screen size changes
		// later.
		bottomPosition=customCamera.ScreenToWorldPoint(new Vector3(0f, 0, 0));
		topPosition=customCamera.ScreenToWorldPoint(new Vector3(0f, Screen.height, 0));
	}

	public void HideAcknowledgementButton()
	{
		if (transform.Find("AcknowledgementsButton"))
		{
			GameObject ackButton=this.transform.Find("AcknowledgementsButton").gameObject;
			if (ackButton)
				ackButton.SetActive(false);
		}
	}
	
	public override void AdjustPositions()
	{
		Util.FitAspectRatio(14f, 10f, customCamera);
		GameObject bottomBar=GameObject.Find("HelpScrollingPlaneBottomBar");
		float bottomBarHeight=bottomBar.GetComponent<BoxCollider>().bounds.extents.y;
		// The bar's centre is raised by its half extent so its lower edge rests on the screen
		// bottom.
		float bottom = bottomPosition.y + bottomBarHeight;
		bottomBar.transform.position=new Vector3(bottomBar.transform.position.x, bottom, bottomBar.transform.position.z);

		if (bottomBar.transform.Find("TV"))
			bottomBar.transform.Find("TV").gameObject.SetActive(!Util.IsTouchDetected());

		if (bottomBar.transform.Find("NonTV"))
			bottomBar.transform.Find("NonTV").gameObject.SetActive(Util.IsTouchDetected());
		
		float top = topPosition.y;

		GameObject scrollingPanelTop=GameObject.Find("HelpScrollingPlaneTopBar");
		// Reads the collider's local size along y, not the world-space half extent used for the
		// other bars.
		float topBarHeight=scrollingPanelTop.GetComponent<BoxCollider>().size.y;
		scrollingPanelTop.transform.position=new Vector3(scrollingPanelTop.transform.position.x, top, scrollingPanelTop.transform.position.z);

		GameObject scrollingPanel=GameObject.Find("HelpScrollingPlane");
		// The half extent is half the panel's world height.
		float scrollingPanelHalfHeight=scrollingPanel.GetComponent<BoxCollider>().bounds.extents.y;
		Debug.Log("topBarHalfHeight="+topBarHeight+" scrollingPanelHalfHeight="+scrollingPanelHalfHeight);
		// The panel's centre goes below the top edge by the top bar's size plus its own half
		// height; top 5, size 1 and half height 3 give 1.
		scrollingPanel.transform.position=new Vector3(scrollingPanel.transform.position.x, 
													top-topBarHeight-scrollingPanelHalfHeight, 
													scrollingPanel.transform.position.z);

		if (scrollingPanel.GetComponent<ScrollingPlane>())
		{
			// A ScrollingPlane lays out its own content; a SwipingPlane gets no further
			// adjustment.
			scrollingPanel.GetComponent<ScrollingPlane>().AdjustPositions();
		}
		else if (scrollingPanel.GetComponent<SwipingPlane>())
		{
		}

		lastScreenWidth=Screen.width;
		lastScreenHeight=Screen.height;

	}
	
	public override void Update()
	{
		// Escape and the home/menu keys both play the click sound and go to the title menu, but
		// only when a title screen controller was found.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
			if (screenController)
				screenController.GotoMainMenu();
			
		}
		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
		{
			SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
			if (screenController)
				screenController.GotoMainMenu();
		}
	}
	
	public override void HandleButtonClick (GenericButton button)
	{
		// Clicks are ignored while UIEvents counts any visible dialog.
		if (UIEvents.instance.visibleDialogCount>0)
			return;


		string buttonName=button.name;
		if (buttonName=="HomeButton" || buttonName=="CloseHelpDialogButton")
		{
			if (screenController)
				screenController.GotoMainMenu();
			else
			{
				// Reached when the board was spawned over the game screen: the GUI camera is
				// turned back on before the board is removed.
				GameScreenController gameScreenController=FindObjectOfType<GameScreenController>();
				if (gameScreenController)
					gameScreenController.OnHelpScreenClosed();
				Destroy(gameObject);
			}
		}
		if (button.name=="TutorialButton")
		{
			// The tutorial always starts at level 1 and goes through LoadingScene.
			LevelManager.levelNo=1;
			LoadingScreenController.nextSceneName="GameScene";
			Application.LoadLevel("LoadingScene");
		}
		if (buttonName=="AcknowledgementsButton")
		{
			UIEvents uiEvents=FindObjectOfType<UIEvents>();
			uiEvents.ShowAcknowlegmentDialog();
		}
		
	}
	
	public override void Show()
	{
		
		numberOfTimesShown++;
		// On the seventh call the counter resets to 0 and an interstitial is requested.
		if (numberOfTimesShown>6)
		{
			numberOfTimesShown=0;
			ShowInterstitial(true);
		}
		
		gameObject.SetActive(true);
		// Activation comes first because GameObject.Find does not return inactive objects.
		AdjustPositions();

		GameObject scrollingPanel=GameObject.Find("HelpScrollingPlane");
		if (scrollingPanel.GetComponent<ScrollingPlane>())
		{
			scrollingPanel.GetComponent<ScrollingPlane>().ScrollToTop();
		}
	}
	
	public override void Hide()
	{
		gameObject.SetActive(false);
	}
	
	protected void onTweenCompleteCallBack()
	{
		// Lays the board out again once a tween finishes.
		AdjustPositions();
	}
	
	public void ShowWithoutTween()
	{
		gameObject.SetActive(true);
		// Moves the board to world x and y of 0 and keeps its depth.
		gameObject.transform.position=new Vector3(0, 0, gameObject.transform.position.z);
	}
}
