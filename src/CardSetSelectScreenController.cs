/*
 * Prepares the level-selection screen. Start loads the saved random-algorithm preference into
 * LevelManager and lays out the scrolling panel and its top and bottom bars against the visible
 * camera edges. It then hides the can't-play dialog, registers the level buttons and sets the
 * random toggle to match the loaded flag. Update sends back and home keys to other scenes.
 * HandleButtonClick handles the back button and copies the toggle's state into
 * LevelManager.shouldDoRandomAlgorithm.
 */
using UnityEngine;


public class CardSetSelectScreenController:ScreenController
{
	/// <summary>
	/// Static, so the count lasts across scene loads for the life of the process; Start adds one
	/// per visit.
	/// </summary>
	static int numberOfTimesThisScreenHasBeenVisited=0;
	public GameObject cantPlayLevelDialog;
	public override void Start()
	{
		// Resets the shared static dialog state, which would otherwise carry over from the
		// previous scene.
		GenericDialogController.isDialogVisible=false;
		GenericDialogController.currentlyVisibleDialog=null;
		
		// With no saved key the random algorithm defaults to on; a stored 1 means on and any other
		// stored integer means off.
		if (!PlayerPrefs.HasKey("shouldDoRandomAlgorithm"))
			LevelManager.shouldDoRandomAlgorithm=true;
		else
			LevelManager.shouldDoRandomAlgorithm=PlayerPrefs.GetInt("shouldDoRandomAlgorithm")==1;

		LevelManager.hasSkippedRightToTheGameScreen=false;
		
		Debug.Log("LevelManager shouldDoRandomAlgorithm="+LevelManager.shouldDoRandomAlgorithm);
		
		// The camera is fitted before its corners are read, because every world position below
		// comes from the fitted camera.
		Util.FitAspectRatio(14f, 10f, Camera.main);
		
		// Screen y 0 maps to the bottom edge in world space and Screen.height
		// maps to the top edge.
		Vector3 bottomLeft=Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 topLeft=Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		
		GameObject scrollingPlaneBottom=GameObject.Find("ScrollingPlaneBottomBar");
		float bottomBarHalfHeight=scrollingPlaneBottom.GetComponent<BoxCollider>().bounds.extents.y;
		// The bar's centre is raised by its half height so its lower edge sits on the screen's
		// bottom edge; bottom at -5 and half height 0.5 put the centre at -4.5.
		float bottom = bottomLeft.y + bottomBarHalfHeight;
		scrollingPlaneBottom.transform.position=new Vector3(scrollingPlaneBottom.transform.position.x, bottom, scrollingPlaneBottom.transform.position.z);

		float top = topLeft.y;
		GameObject scrollingPlaneTop=GameObject.Find("ScrollingPlaneTopBar");
		// The top bar's centre sits exactly on the top edge, so half of the bar extends above the
		// screen.
		scrollingPlaneTop.transform.position=new Vector3(scrollingPlaneTop.transform.position.x, top, scrollingPlaneTop.transform.position.z);
		
		top = topLeft.y;
		float topBarHalfHeight=scrollingPlaneTop.GetComponent<BoxCollider>().bounds.extents.y;
		
		GameObject scrollingPlane=GameObject.Find("ScrollingPlane");
		float scrollingPanelHalfHeight=scrollingPlane.GetComponent<BoxCollider>().bounds.extents.y;
		Debug.Log("topBarHeight="+topBarHalfHeight+" scrollingPanelHeight="+scrollingPanelHalfHeight);
		// The panel's centre goes below the top edge by the bar's half height plus its own; top 5,
		// bar half 0.5 and panel half 3 give 1.5, so the panel's upper edge (4.5) meets the bar's
		// lower edge.
		scrollingPlane.transform.position=new Vector3(scrollingPlane.transform.position.x, top-(topBarHalfHeight+scrollingPanelHalfHeight), scrollingPlane.transform.position.z);
		
		// The midpoint between the top and bottom world edges centres the dialog vertically before
		// it is hidden.
		cantPlayLevelDialog.transform.position=new Vector3(cantPlayLevelDialog.transform.position.x, topLeft.y+(bottomLeft.y-topLeft.y)/2f, cantPlayLevelDialog.transform.position.z);
		cantPlayLevelDialog.SetActive(false);
		
		AdMobController.HideBannerAd();
		numberOfTimesThisScreenHasBeenVisited++;
		
		ActivateButtonController();
		// Buttons come from the panel's "Level Buttons" child; activeButton is not declared here
		// and comes from ScreenController.
		buttonController.AddButtons(scrollingPlane.transform.Find("Level Buttons").gameObject);
		
		buttonController.SetActiveButton(activeButton);
		
		GameObject toggle=scrollingPlane.transform.Find("RandomToggle").gameObject;
		
		toggle.GetComponent<ToggleButton>().SetIsOn(LevelManager.shouldDoRandomAlgorithm);
	}
	
	public override void Update()
	{
		// Escape, joystick button 1 or the "BButton" input all go back to world selection; they
		// are checked every frame.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetButtonDown("BButton"))
		{
			Application.LoadLevel("WorldSelectScene");
		}
		
		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
		{
			Application.LoadLevel("TitleScene");
		}
	}
	
	public override void HandleButtonClick(GenericButton button)
	{
		if (button.name == "BackButton")
		{
			Application.LoadLevel("WorldSelectScene");
		}
		if (button.name == "RandomToggle")
		{
			// The cast requires the "RandomToggle" button to be a ToggleButton; the value is
			// stored in LevelManager only and is not written to PlayerPrefs here.
			LevelManager.shouldDoRandomAlgorithm = ((ToggleButton)button).IsOn();
		}
	}
}
