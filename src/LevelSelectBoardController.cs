/*
 * Drives the world-select board, which is shown and hidden by activating its GameObject. Start
 * restores the saved scroll offset and focuses the swiping plane on the page holding the newly
 * unlocked level, playing its unlock sequence if it was also the last level played, then hides the
 * board. Hide writes the scroll offset back to PlayerPrefs. Show activates and re-lays out the
 * board, with an interstitial every seventh time. Update hides the header while the list is
 * scrolled away and sends escape, Home or Menu to the main menu.
 */
using UnityEngine;
using System.Linq;

public class LevelSelectBoardController : ScreenController {
	
	private static int numberOfTimesThisScreenHasBeenVisited=0;
	public Camera customCamera;
	public TitleScreenController screenController;
	private SwipingPlane swipingPlane;
	private GenericDialogController messageDialog;
	private CountingText textFieldNumberOfCarrots;
	private YesNoDialogController yesNoDialogController;
	public bool hasV4VVideoFinishedPlayingPlaybackHandlerBeenAdded=false;
	public static bool isVideoPlaying=false;

	public int pageCount;

	private GameObject worldScrollingPanelTopBar;
	private GameObject[] levelButtons;

	private float originalScrollYPos;
	private GameObject headerText;
	private ScrollingPlane worldScrollingPanel;
	
	[HideInInspector]
	public int totalScore=0;

	public virtual void UpdateButtons()
	{
		this.gameObject.SetActive(true); // have to make sure the board is active
		
		// FindObjectsOfType skips inactive objects, which is why the board is activated before the
		// search.
		LevelButton[] buttons=FindObjectsOfType<LevelButton>();
		foreach(LevelButton button in buttons)
		{
			button.UpdateText();
		}
		// Leaves the board hidden whatever state it had before the call.
		this.gameObject.SetActive(false);

	}
	
	/// <summary>
	/// Counts Show calls since the last interstitial; see Show.
	/// </summary>
	private int numberOfTimesShown=0;
	
	public override void Start()
	{
	    int lastPlayedLevelNumber=LevelManager.GetLastPlayedLevelNumber();
	    int lastNewlyUnlockedLevelNumber=LevelManager.GetLastNewlyUnlockedLevelNumber();
	    
		Debug.Log(string.Concat("lastUnlockedLevelNumber=", lastPlayedLevelNumber));
		bool alreadyFocused=false;
		LevelButton[] worlds=FindObjectsOfType<LevelButton>();

		SwipingPlane swipingPlane=null;
		ScrollingPlane scrollingPlane=null;
		if(GameObject.Find("WorldScrollingPlane"))
		{
			swipingPlane=GameObject.Find("WorldScrollingPlane").GetComponent<SwipingPlane>();
		}
	    scrollingPlane=GameObject.Find("WorldScrollingPlane").GetComponent<ScrollingPlane>();
		if(scrollingPlane)
		{
			// Restores the scroll offset that Hide saved, defaulting to 0 on the first run.
			scrollingPlane.lastYPos=PlayerPrefs.GetFloat("lastWorldSelectScrollYPos", 0);
		}

		
		// FindObjectsOfType gives no guaranteed order, and the loop stops at the first button that
		// matches.
		for(int i=0; i < worlds.Length; i++)
		{
			LevelButton worldButton=worlds[i];
			string levelNumber=worldButton.name;
			
			Debug.Log(string.Concat("levelNumber=", levelNumber));
			int levelNumberInt=1;
			// Button names are level numbers; a name that doesn't parse makes TryParse write 0, so
			// that button never matches.
			int.TryParse(levelNumber, out levelNumberInt);
			
			// A value of -1 is treated as no newly unlocked level: finding level 1 ends the search
			// without moving the plane.
			if(lastNewlyUnlockedLevelNumber==-1 && levelNumberInt==1)
			{
			    alreadyFocused=true;
				break;
			}
			else 
			if(lastNewlyUnlockedLevelNumber==levelNumberInt)
			{
				// The unlock animation plays only when the newly unlocked level is also the last
				// one played; either way the plane moves to that button's page.
				if(lastPlayedLevelNumber==lastNewlyUnlockedLevelNumber)
				{
		            worldButton.PlayUnlockSequence();
				}
				
				swipingPlane.FocusToPageNumber(swipingPlane.GetPageNumberForObject(worldButton.gameObject), 0.1f);
				alreadyFocused=true;
				break;
		    }
		}
		
		// temporary:
		for(int i=0; i < worlds.Length; i++)
		{
			LevelButton worldButton=worlds[i];
			string levelNumber=worldButton.name;
			
			Debug.Log(string.Concat("levelNumber=", levelNumber));
			int levelNumberInt=1;
			int.TryParse(levelNumber, out levelNumberInt);
			
		}
		// Hide also saves the current scroll position, so the board starts hidden with its offset
		// stored.
		Hide();

	}
	
	public void OnEnable()
	{
		if(LevelManager.GetHasPlayerTutorial())
		{
			// Hide the "tap here to play" ad.
			if(GameObject.Find("TutorialText"))
			{
				GameObject.Find("TutorialText").SetActive(false);
			}
		}
		else
		{
			// Make it blink:
			if(GameObject.Find("TutorialText") && GameObject.Find("TutorialText").GetComponent<PulsationScript>())
			{
				GameObject.Find("TutorialText").GetComponent<PulsationScript>().StartPulsating();
			}
		}
        
	}
	
	public override void Awake()
	{
		if(!customCamera)
		{
			// Falls back to the scene's GUICamera when none is set in the inspector.
			customCamera=GameObject.Find("GUICamera").GetComponent<Camera>();
		}
		
		headerText=GameObject.Find("HeaderText");
		worldScrollingPanel=GameObject.Find("WorldScrollingPlane").GetComponent<ScrollingPlane>();
		screenController=FindObjectOfType(typeof(TitleScreenController)) as TitleScreenController;
		totalScore=LevelManager.GetTotalScore();
		
		if(transform.Find("WorldScrollingPlane/Anchor1/TotalScore"))
		{
			TextMesh totalScoreText=transform.Find("WorldScrollingPlane/Anchor1/TotalScore").GetComponent<TextMesh>();
			// Concatenating with string.Empty turns the int score into text.
			totalScoreText.text=string.Empty+totalScore;
		}
		
		if(Util.FindInChildren(this.gameObject, "Title"))
		{
			Util.FindInChildren(this.gameObject, "Title").SetActive(false); // we'll already have title bar on the screen, if we display this, we'll have 2
		}
		
		
		 base.Awake();

		// Edge positions are first computed here and recomputed in AdjustPositions after the
		// aspect fit.
		bottomPosition=customCamera.ScreenToWorldPoint(new Vector3(0,0, 0));
		topPosition=customCamera.ScreenToWorldPoint(new Vector3(0,Screen.height, 0));
		
	}
	
	public override void  AdjustPositions ()
	{
		Util.FitAspectRatio(14, 10, customCamera);

		bottomPosition=customCamera.ScreenToWorldPoint(new Vector3(0,0, 0));
		topPosition=customCamera.ScreenToWorldPoint(new Vector3(0,Screen.height, 0));

		GameObject worldScrollingBottomBarPlane=GameObject.Find("WorldScrollingPlaneBottomBar");
        float bottomBarHalfHeight=worldScrollingBottomBarPlane.GetComponent<BoxCollider>().bounds.extents.y;
        // The bottom bar's centre sits half its height above the screen bottom, so its bottom edge
        // touches it.
        var position=bottomPosition.y+bottomBarHalfHeight;
		worldScrollingBottomBarPlane.transform.position=new Vector3(worldScrollingBottomBarPlane.transform.position.x, position, worldScrollingBottomBarPlane.transform.position.z); 
		
		if(worldScrollingBottomBarPlane.transform.Find("TV"))
		{
			// The TV child shows when no touch is detected, and the NonTV child when it is.
			worldScrollingBottomBarPlane.transform.Find("TV").gameObject.SetActive(!Util.IsTouchDetected());
		}
		if(worldScrollingBottomBarPlane.transform.Find("NonTV"))
		{
			worldScrollingBottomBarPlane.transform.Find("NonTV").gameObject.SetActive(Util.IsTouchDetected());
		}
		
        position=topPosition.y;
		GameObject worldScrollingTopBarPlane=GameObject.Find("WorldScrollingPlaneTopBar");
        // Uses the collider's full world height divided by this board's y scale; a height of 2
        // with scale 0.5 gives 4.
        float topBarHalfHeight=(worldScrollingTopBarPlane.GetComponent<BoxCollider>().bounds.size.y*(1.0f/transform.localScale.y));

		worldScrollingTopBarPlane.transform.position=new Vector3(worldScrollingTopBarPlane.transform.position.x, position, worldScrollingTopBarPlane.transform.position.z);
		
		GameObject worldScrollingPlane=GameObject.Find("WorldScrollingPlane");		
		// Half the collider's extent, which is a quarter of its world height, divided by the
		// panel's own y scale; an extent of 4 at scale 1 gives 2.
		float scrollingPanelHalfHeight=(worldScrollingPlane.GetComponent<BoxCollider>().bounds.extents.y/2.0f)*(1.0f/worldScrollingPlane.transform.localScale.y);
		Debug.Log(string.Concat("topBarHalfHeight=", topBarHalfHeight," scrollingPanelHalfHeight=", scrollingPanelHalfHeight));
		// The top bar's centre is at the screen's top edge; the scrolling plane goes below it by
		// the two values above, then its own layout is refreshed.
		worldScrollingPlane.transform.position=new Vector3(worldScrollingPlane.transform.position.x, position-topBarHalfHeight-scrollingPanelHalfHeight, worldScrollingPlane.transform.position.z);
		
		if(worldScrollingPlane.GetComponent<ScrollingPlane>())
		{
		    worldScrollingPlane.GetComponent<ScrollingPlane>().AdjustPositions();
		}
		 // Records the screen size this layout was computed for.
		 lastScreenWidth=Screen.width;
		 lastScreenHeight=Screen.height;
	}
	
	public override void Hide()
	{
		GameObject worldScrollingPlane=GameObject.Find("WorldScrollingPlane");
		if(worldScrollingPlane)
		{
		// Saved under the key that Start reads, so the scroll offset carries over between visits.
		PlayerPrefs.SetFloat("lastWorldSelectScrollYPos", worldScrollingPlane.transform.position.y);
		}

		gameObject.SetActive(false);
	}
	
	public override void Show()
	{
		ShowWithoutTween();
		
		numberOfTimesShown++;
		// The counter reaches 7 on the seventh Show, then resets to 0 and shows an interstitial,
		// so one show in every seven gets one.
		if(numberOfTimesShown>6)
		{
			numberOfTimesShown=0;
			ShowInterstitial(true);
		}
		this.gameObject.SetActive(true);
		// AdjustPositions runs after activation because GameObject.Find, used inside it, skips
		// inactive objects.
		AdjustPositions();
		
	}
	
	protected void onTweenCompleteCallBack()
	{
		AdjustPositions();
	}
	
	
	public void ShowWithoutTween()
	{
		this.gameObject.SetActive(true);
		// just force the position to middle
		this.gameObject.transform.position=new Vector3(0,0, gameObject.transform.position.z);
	}
	
	public override void HandleButtonClick(GenericButton button)
	{
		if(button.name=="HomeButton")
		{
			screenController.GotoMainMenu();
		}
	}

	public override void Update()
	{
		if(headerText)
		{
			if(worldScrollingPanel)
			{
				// The header hides once the panel is more than 0.5 units above its top position,
				// for example top y 2 and panel y 2.6, and reappears otherwise; with no panel it
				// always shows.
				if(worldScrollingPanel.transform.position.y>worldScrollingPanel.v3TopPos.y+0.5f)
				{
					headerText.SetActive(false);
				}
				else
				{
					headerText.SetActive(true);
				}
			}
			else
			{
				headerText.SetActive(true);
			}
		}
		
		// Escape, Home and Menu all go through the title screen controller found in Awake.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			screenController.GotoMainMenu();
		}
		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
		{
			screenController.GotoMainMenu();
		}	}
}
