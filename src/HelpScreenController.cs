/*
 * Lays out the help screen at start and handles leaving it. The camera is fitted to a 14:10
 * aspect, the title bar is pinned to the top of the view, the bottom bar to the bottom, and the
 * scrolling help panel sits just under the title. Each item then shows its TV or non-TV variant,
 * and the thanks and more-games buttons are hidden. Back keys, the B button or the back button
 * load the title scene.
 */
using UnityEngine;

public class HelpScreenController : ScreenController
{
	public GameObject thanksDialog;
	
	public override void Start()
	{
		Util.FitAspectRatio(14, 10, Camera.main);
		// World-space y of the screen's bottom and top edges, measured after the aspect fit so
		// later placement matches the fitted view.
		Vector3 cameraBottomPosition=Camera.main.ScreenToWorldPoint(new Vector3(0,0, 0));
		Vector3 cameraTopPosition=Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height, 0));
		
		GameObject titlePlane=GameObject.Find("TitlePlane");
		
		float topPosition=cameraTopPosition.y;
        float topBarHalfHeight=titlePlane.GetComponent<BoxCollider>().bounds.extents.y;
		Debug.Log(string.Concat("titleBarHeight=", topBarHalfHeight));
		
		// Centres the title half its height below the top edge, so its top edge touches the screen
		// top.
		titlePlane.transform.position=new Vector3(titlePlane.transform.position.x, cameraTopPosition.y-topBarHalfHeight, titlePlane.transform.position.z);
		
		GameObject bottomBarPlane=GameObject.Find("ScrollingPlaneBottomBar");
        float bottomBarHalfHeight=bottomBarPlane.GetComponent<BoxCollider>().bounds.extents.y;
		bottomBarPlane.transform.position=new Vector3(bottomBarPlane.transform.position.x, cameraBottomPosition.y+bottomBarHalfHeight, bottomBarPlane.transform.position.z);
		
		GameObject helpScrollingPlane=GameObject.Find("HelpScrollingPlane");		
		float scrollingPanelHalfHeight=helpScrollingPlane.GetComponent<BoxCollider>().bounds.extents.y;
		// The centre sits both half-heights below the top, so the panel's top edge meets the
		// title's bottom edge; with top 5, title half 0.5 and panel half 3, the centre lands at
		// 1.5 and the top edge at 4.5.
		helpScrollingPlane.transform.position=new Vector3(helpScrollingPlane.transform.position.x, topPosition-(topBarHalfHeight+scrollingPanelHalfHeight), helpScrollingPlane.transform.position.z);
		
		AdMobController.HideBannerAd();

		bool isTV=Util.isTV();
		for(int i = 0; i < helpScrollingPlane.transform.childCount; i++) 
		{ 
		    GameObject childGameObject=helpScrollingPlane.transform.GetChild(i).gameObject;
		 	// Only children tagged Item are switched; in each, the TV child is active only on TV
		 	// and the NonTV child only elsewhere, and missing children are skipped.
		 	if(childGameObject.tag=="Item")
		 	{
				if(childGameObject.transform.Find("TV"))
				{
					childGameObject.transform.Find("TV").gameObject.SetActive(isTV);
				}
				if(childGameObject.transform.Find("NonTV"))
				{
					childGameObject.transform.Find("NonTV").gameObject.SetActive(!isTV);
				}
		 	} 
		} 
		
		GameObject thanksButton=GameObject.Find("ThanksButton");
		if(thanksButton)
		{
			thanksButton.SetActive(false);			
		}

		GameObject moreGameButton=GameObject.Find("MoreGamesButton");
		if(moreGameButton)
		{
			moreGameButton.SetActive(false);			
		}

		// Places the dialog at the vertical midpoint of the view before deactivating it, so it
		// appears centred when shown.
		thanksDialog.transform.position=new Vector3(thanksDialog.transform.position.x, cameraTopPosition.y+(cameraBottomPosition.y-cameraTopPosition.y)/2.0f, thanksDialog.transform.position.z);
       	thanksDialog.SetActive(false);

		// This is a hack to fix the initial issue of not knowing which "page" it will be initially.
		SwipingPlane swipingPlane=GameObject.Find("HelpScrollingPlane").GetComponent<SwipingPlane>();
		swipingPlane.focusToGameObject(GameObject.Find("1").gameObject, -1);
		
		SetupAds();
	}

	public override void Update () 
    {
		if(Input.GetKeyDown(KeyCode.Escape)	||
		   Input.GetKeyDown(KeyCode.JoystickButton1) ||
		   Input.GetButtonDown("BButton")
		   )
		{
			Application.LoadLevel("TitleScene");
		}
		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
		{
	        Application.LoadLevel("TitleScene");
		}
    }
	
	public override void HandleButtonClick(GenericButton button)
	{
        if(button.name=="BackButton")
        {
            Application.LoadLevel("TitleScene");
        }
		if(button.name=="ThanksButton" && thanksDialog)
		{
			GenericDialogController dialogController=thanksDialog.GetComponent<GenericDialogController>();
			dialogController.Show(true, false);
		}
		if(button.name=="MoreGamesButton")
		{
			Application.OpenURL("http://moregames.example/apps/");
		}
	}
}
