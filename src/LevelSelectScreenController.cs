/*
 * Lays out the level-select scene on start. It resets the shared dialog state and hands the
 * can't-play dialog to LevelButton. The bottom and top bars are pinned to the view edges, the
 * scrolling plane is placed under the top bar, and the ad banner is swapped. Escape, joystick
 * button 1, Home, Menu or the back button load the title scene.
 */
using UnityEngine;
using System.Linq;

public class LevelSelectScreenController : ScreenController {
	private static int numberOfTimesThisScreenHasBeenVisited=0;

	public GameObject cantPlayLevelDialog;

public override void Start()
{
	// Runs first because the layout below reads the inherited bottomPosition and topPosition,
	// which this class does not set itself.
	base.Start();
	
	GenericDialogController.isDialogVisible=false;
	GenericDialogController.currentlyVisibleDialog=null;
	// Kept in a static on LevelButton, so it is shared by all buttons.
	LevelButton.cantPlayLevelDialog=cantPlayLevelDialog;
	
	GameObject bottomBar=GameObject.Find("ScrollingPlaneBottomBar");
	float bottomBarHalfHeight=bottomBar.GetComponent<BoxCollider>().bounds.extents.y;
	float position=bottomPosition.y+bottomBarHalfHeight;
	bottomBar.transform.position=new Vector3(bottomBar.transform.position.x, position, bottomBar.transform.position.z); 
	
	position=topPosition.y;
	GameObject topBar=GameObject.Find("ScrollingPlaneTopBar");
	float topBarHalfHeight=topBar.GetComponent<BoxCollider>().bounds.extents.y;

	topBar.transform.position=new Vector3(topBar.transform.position.x, position-topBarHalfHeight, topBar.transform.position.z); 
	
	GameObject scrollingPlane=GameObject.Find("ScrollingPlane");		
	float scrollingPanelHalfHeight=scrollingPlane.GetComponent<BoxCollider>().bounds.extents.y;
	Debug.Log(string.Concat("topBarHalfHeight=", topBarHalfHeight," scrollingPanelHalfHeight=", scrollingPanelHalfHeight));
	// The top bar sits half its height below the top edge, so the plane's centre goes a full bar
	// height plus its own half height down; top 5, bar half 0.5 and panel half 3 give centre 1 and
	// top edge 4, flush with the bar's bottom.
	scrollingPlane.transform.position=new Vector3(scrollingPlane.transform.position.x, position-((topBarHalfHeight*2.0f)+scrollingPanelHalfHeight), scrollingPlane.transform.position.z);

	if(Util.isTV())
	{
		GameObject.Find("TV").SetActive(false);
	}
	
	int lastPlayedLevelNumber=1;
	int lastUnlockedLevelNumber=LevelManager.GetLastNewlyUnlockedLevelNumber();
	string key="lastUnlockedLevelNumber";
	lastPlayedLevelNumber=LevelManager.GetLastUnlockedLevelNumber();
	lastPlayedLevelNumber=LevelManager.GetLastPlayedLevelNumber();
	
	Debug.Log(string.Concat("lastUnlockedLevelNumber=", lastPlayedLevelNumber));

	bool alreadyFocused=false;
	SwipingPlane swipingPlane=GameObject.Find("ScrollingPlane").GetComponent<SwipingPlane>();
			try
			{
				Debug.Log(string.Concat("Calling RevMobController.HideBannerAd"));

				Debug.Log(string.Concat("Calling AdMobController.HideBannerAd"));
				AdMobController.HideBannerAd();

				Debug.Log(string.Concat("Calling IAdController.HideBannerAd"));
				
				// The int overload of Random.Range excludes 100, so draws run from 1 to 99 and 29
				// of them take the first branch; the else branch shows the AdMob top banner.
				if(Random.Range(1, 100)<30) // 30% of showing revmob
				{
					Debug.Log(string.Concat("Calling RevMobController.ShowBannerAd"));
				}
				else
				{
                	AdMobController.ShowTopBannerAd();
				}
			}
			catch(UnityException)
			{
			}

	numberOfTimesThisScreenHasBeenVisited++;
}

	public override void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)||
		   Input.GetKeyDown(KeyCode.JoystickButton1))
		{
			Application.LoadLevel("TitleScene");
		}
		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
		{
			Application.LoadLevel("TitleScene");
		}	}
	    
	public override void HandleButtonClick(GenericButton button)
	{
        if(button.name=="BackButton")
        {
			Application.LoadLevel("TitleScene");
        }
    }
	
}
