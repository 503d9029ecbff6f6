/*
 * Lays out and animates the title screen's menu board in world space, using the GUI camera. Awake
 * looks up each icon by object name and caches the width and height of its collider.
 * AdjustPositions uses those sizes to place the icons along the top edge, moving one cursor
 * rightward from the left edge and another leftward from the right edge. It runs from Start, after
 * each show tween finishes, and from LateUpdate when the screen size differs from the size last
 * laid out. Show and Hide slide the board vertically with iTween, and a finished hide deactivates
 * it. Clicks go to TitleScreenController, which decides which board is shown.
 */
using UnityEngine;

public class TitleBoardController : SectionController
{
	static Camera mainCamera;
	/// <summary>
	/// Filled in Awake with the scene's TitleScreenController; help and info clicks are forwarded
	/// to it, so one must exist before those buttons are used.
	/// </summary>
	public TitleScreenController screenController;
	Vector3 cameraOriginalPosition;
	public Camera activeCamera;
	
	public GameObject moreGamesButton;
	/// <summary>
	/// Each width and height pair is the world-space size of the button's collider, read in Awake.
	/// A button missing from the scene leaves its pair at zero, so the layout cursors in
	/// AdjustPositions advance by nothing for it.
	/// </summary>
	float moreGamesButtonWidth, moreGamesButtonHeight;
	
	GameObject quitButton;
	float quitButtonWidth, quitButtonHeight;
	
	GameObject signupButton;
	float signupButtonWidth, signupButtonHeight;
	
	
	GameObject soundToggleButton;
	float soundToggleButtonWidth, soundToggleButtonHeight;
	
	GameObject musicToggleButton;
	float musicToggleButtonWidth, musicToggleButtonHeight;
	
	
	GameObject helpButton;
	float helpButtonWidth, helpButtonHeight;
	
	GameObject optionsButton;
	float optionsButtonWidth, optionsButtonHeight;
	
	GameObject shareButton;
	float shareButtonWidth, shareButtonHeight;

	GameObject facebookButton;
	float facebookButtonWidth, facebookButtonHeight;
	
	GameObject twitterButton;
	float twitterButtonWidth, twitterButtonHeight;

	/// <summary>
	/// Incremented by HandleButtonClick on each help-icon click; it is public and is never reset
	/// here.
	/// </summary>
	public int numberOfTimesHelpIconClicked;

	/// <summary>
	/// Start runs after every Awake, so the cached button sizes exist before the first layout. Show
	/// then begins the slide-in, and its completion lays the board out again at rest.
	/// </summary>
	public override void Start(){
		AdjustPositions();
		Show();
		// The toggles show the kept sound and music choices; the title screen handles their clicks.
		if(soundToggleButton) {
			soundToggleButton.GetComponent<ToggleButton>().SetIsOn(SoundFxManager.GetInstance().IsOn());
		}
		if(musicToggleButton) {
			musicToggleButton.GetComponent<ToggleButton>().SetIsOn(MusicManager.GetInstance().IsOn());
		}
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so a button that is inactive at this point
	/// stays null and every later layout step skips it. Each button that is found must carry a
	/// BoxCollider, or reading its size throws.
	/// </summary>
	public override void Awake(){
		screenController = FindObjectOfType<TitleScreenController>();
		
		moreGamesButton = GameObject.Find("MoreGamesButton");
		
		quitButton = GameObject.Find("QuitIcon");
		if(quitButton) {
			quitButtonWidth = quitButton.GetComponent<BoxCollider>().bounds.size.x;
			quitButtonHeight = quitButton.GetComponent<BoxCollider>().bounds.size.y;
		}
		
		shareButton = GameObject.Find("ShareIcon");
		if(shareButton) {
			shareButtonWidth = shareButton.GetComponent<BoxCollider>().bounds.size.x;
			shareButtonHeight = shareButton.GetComponent<BoxCollider>().bounds.size.y;
		}
			
		optionsButton = GameObject.Find("OptionsIcon");
		if(optionsButton) {
			optionsButtonWidth = optionsButton.GetComponent<BoxCollider>().bounds.size.x;
			optionsButtonHeight = optionsButton.GetComponent<BoxCollider>().bounds.size.y;
		}
		
		
		musicToggleButton = GameObject.Find("MusicToggle");
		if(musicToggleButton) {
			musicToggleButtonWidth = musicToggleButton.GetComponent<BoxCollider>().bounds.size.x;
			musicToggleButtonHeight = musicToggleButton.GetComponent<BoxCollider>().bounds.size.y;
		}
		
		soundToggleButton = GameObject.Find("SoundToggle");
		if(soundToggleButton) {
			soundToggleButtonWidth = soundToggleButton.GetComponent<BoxCollider>().bounds.size.x;
			soundToggleButtonHeight = soundToggleButton.GetComponent<BoxCollider>().bounds.size.y;
		}
		
		helpButton = GameObject.Find("HelpIcon");
		if(helpButton) {
			helpButtonWidth = helpButton.GetComponent<BoxCollider>().bounds.size.x;
			helpButtonHeight = helpButton.GetComponent<BoxCollider>().bounds.size.y;
		}
		
		signupButton = GameObject.Find("SignupButton");
		if(signupButton) {
			signupButtonWidth = signupButton.GetComponent<BoxCollider>().bounds.size.x;
			signupButtonHeight = signupButton.GetComponent<BoxCollider>().bounds.size.y;
		}
		
		moreGamesButton = GameObject.Find("MoreGamesButton");
		if(moreGamesButton) {
			moreGamesButtonWidth = moreGamesButton.GetComponent<BoxCollider>().bounds.size.x;
			moreGamesButtonHeight = moreGamesButton.GetComponent<BoxCollider>().bounds.size.y;
		}
		
		facebookButton = GameObject.Find("FacebookButton");
		if(facebookButton) {
			facebookButtonWidth = facebookButton.GetComponent<BoxCollider>().bounds.size.x;
			facebookButtonHeight = facebookButton.GetComponent<BoxCollider>().bounds.size.y;
		}
		
		twitterButton = GameObject.Find("TwitterButton");
		if(twitterButton) {
			twitterButtonWidth = twitterButton.GetComponent<BoxCollider>().bounds.size.x;
			twitterButtonHeight = twitterButton.GetComponent<BoxCollider>().bounds.size.y;
		}
	}

	/// <summary>
	/// The Hide tween calls this by name through its oncomplete string, so renaming it stops the
	/// board from deactivating after it slides away.
	/// </summary>
	public override void onDoneHiding(){
		Deactivate();
	}

	/// <summary>
	/// Show tween callback; it lays the board out again once the board rests at its final position.
	/// </summary>
	public override void onDoneShowing(){
		AdjustPositions();
	}

	/// <summary>
	/// Slides the board 15 world units above its current height in 0.15 s. isVisible is cleared
	/// first so LateUpdate stops laying the board out. ignoretimescale keeps the slide running even
	/// while the F1 pause holds Time.timeScale at 0.
	/// </summary>
	public override void Hide() {
		isVisible = false;
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", new Vector3(0, this.gameObject.transform.position.y + 15, this.gameObject.transform.position.z),
			"ignoretimescale", true,
            "time", 0.15f,
            "oncomplete", "onDoneHiding",
            "oncompletetarget", this.gameObject,
            "easetype", iTween.EaseType.easeInExpo,
            "delay", 0));

	}

	/// <summary>
	/// The object is activated before tweening because onDoneHiding leaves it inactive, and an
	/// inactive object runs no tween. The board slides to y = 0 in 0.25 s and keeps its current z.
	/// </summary>
	public override void Show() {
		isVisible = true;
		this.gameObject.SetActive(true);
		SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().menuSlidingSound);
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", new Vector3(0, 0, this.gameObject.transform.position.z),
			"ignoretimescale", true,
            "time", 0.25f,
			"oncomplete", "onDoneShowing",
            "oncompletetarget", this.gameObject,
            "easetype", iTween.EaseType.easeInExpo,
            "delay", 0f));
	}

	void UpdateButtons(){

	}

	/// <summary>
	/// Jumps to the same resting position that Show tweens to, but with no activation, no sound and
	/// no layout pass from onDoneShowing.
	/// </summary>
	public void ShowWithoutTween() {
		this.gameObject.transform.position = new Vector3(0, 0, this.gameObject.transform.position.z);
		UpdateButtons();
	}
	
	// Update is called once per frame
	public override void Update () {
	}
	
	/// <summary>
	/// AdjustPositions records the screen size at its end, so a visible board lays itself out once
	/// per resolution or orientation change. While the board is hidden the recorded size goes
	/// stale, and the onDoneShowing layout brings it up to date.
	/// </summary>
	public void LateUpdate() {
		if(lastScreenWidth != Screen.width || lastScreenHeight != Screen.height) {
			if(isVisible) {
				AdjustPositions();
			}
		}
	}

	/// <summary>
	/// Clicks are dropped while the more-apps flag is set, and TitleScreenController clears that
	/// flag one second after the dialog closes. The name checks are separate ifs, but the names
	/// differ, so at most one branch runs.
	/// </summary>
	public override void HandleButtonClick(GenericButton button){
		if(TitleScreenController.isMoreAppDialogOpen){
			return;	
		}

		string objectName = button.name;

		if(objectName=="QuitIcon") {
			OnExitButtonClicked();
		}

		if(objectName=="HelpIcon"){
			numberOfTimesHelpIconClicked ++;
			screenController.ShowHelpBoard();
		}
		
		if(objectName=="InfoIcon"){
			screenController.ShowInfoBoard();
		}
	}

	/// <summary>
	/// Application.Quit is ignored in the Unity editor, so there the log line is the only visible
	/// result.
	/// </summary>
	void OnExitButtonClicked() {
		Debug.Log("OnExitButtonClicked");
		Application.Quit();
	}

	/// <summary>
	/// Fits the GUI camera to a 14:10 aspect ratio, then converts screen corners into world points.
	/// GUICamera, TitlePlane, ButtonsPlane and BottomPlane are used without null checks, so all
	/// four must be present and active.
	/// </summary>
	public override void AdjustPositions() {
		Camera guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();
		Util.FitAspectRatio(14f, 10f, guiCamera);
		Vector3 bottomLeft = guiCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 topLeft = guiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		Vector3 topRight = guiCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

		// On TV the top corners are pulled inward by fixed world-unit margins: for example,
		// topLeft moves 0.5 right and 0.5 down.
		if(Util.isTV()){
			topLeft.x += 0.5f;
			topLeft.y -= 0.5f;
			topRight.x -= 0.3f;
			topRight.y -= 0.2f;
		}

		// adjust title board
		GameObject titlePlane = GameObject.Find("TitlePlane");
		float yPos = topLeft.y;
		float titlePlaneHalfHeight = titlePlane.GetComponent<BoxCollider>().bounds.extents.y;

		GameObject boardPlane = GameObject.Find("ButtonsPlane");
		boardPlane.transform.position = new Vector3(boardPlane.transform.position.x, boardPlane.transform.position.y, boardPlane.transform.position.z);
		
		GameObject bottomPlane = GameObject.Find("BottomPlane");
		// Pins the bottom plane's pivot to the bottom edge of the screen and keeps its x and z.
		bottomPlane.transform.position = new Vector3(bottomPlane.transform.position.x, bottomLeft.y, bottomPlane.transform.position.z);


		// The signup and more-games buttons are inset from the bottom corners by one full width
		// and height, then hidden. Every layout pass places and hides them again.
		if(signupButton) {
			signupButton.transform.position = new Vector3(topRight.x - signupButtonWidth, bottomLeft.y+signupButtonHeight, bottomPlane.transform.position.z);
			signupButton.SetActive(false);
		}
		
		
		if(moreGamesButton) {
			moreGamesButton.transform.position = new Vector3(bottomLeft.x + moreGamesButtonWidth, bottomLeft.y+moreGamesButtonHeight, bottomPlane.transform.position.z);
			
			moreGamesButton.SetActive(false);
		}

		bool buttonIsAlignedToTop = true;
		float xRightSpace = topRight.x;
		float xLeftSpace = topLeft.x;
		// All top-row buttons share the quit button's depth, or the board's own z when there is no
		// quit button.
		float zPos = quitButton ? quitButton.transform.position.z : transform.position.z;
		float offset = 0;

		// adjust top-right buttons
		offset = quitButtonHeight * 1.35f;
		// Both cursors start half a quit width outside their edge. Each button first moves its
		// cursor by its own width and is then placed there, so with equal widths w the first
		// button on each side is centred w/2 inside the edge.
		xLeftSpace -= quitButtonWidth/2;
		xRightSpace += quitButtonWidth/2;

		float yPosition = topRight.y - quitButtonHeight/2 - offset;
		if(quitButton){
			xRightSpace -= quitButtonWidth;
			quitButton.transform.position = new Vector3(xRightSpace, yPosition, zPos);
			
		}
		
		
		// The help button takes a left slot even though it is then hidden, so the buttons after it
		// start one help width further right.
		if(helpButton){
			xLeftSpace += helpButtonWidth;
			helpButton.transform.position = new Vector3(xLeftSpace, yPosition, zPos);
			helpButton.SetActive(false);
		}
		
		
		if(twitterButton) {
			twitterButton.transform.position = new Vector3(topLeft.x + helpButtonWidth, bottomLeft.y - helpButtonHeight - offset, zPos);
			twitterButton.SetActive(false);
		}
		
		if(facebookButton) {
			facebookButton.transform.position = new Vector3(topLeft.x + helpButtonWidth, bottomLeft.y + helpButtonHeight - offset, zPos);
			facebookButton.SetActive(false);
		}
		
		// Share takes the next left slot, but the cursor is then moved back, so the sound toggle
		// lands on the same x as the hidden share button.
		if(shareButton) {
			xLeftSpace += shareButtonWidth;
			shareButton.transform.position = new Vector3(xLeftSpace, yPosition, zPos);
			shareButton.SetActive(false);
			
			xLeftSpace  -= shareButtonWidth;
		}
		
		
		// Placed using its half extents, so its right edge meets the right side of the screen and
		// its bottom edge meets the bottom.
		GameObject versionNumberText = GameObject.Find("VersionNumberText");
		if(versionNumberText) {
			float versionNumberTextHalfWidth = versionNumberText.GetComponent<BoxCollider>().bounds.extents.x;
			float versionNumberTextHalfHeight = versionNumberText.GetComponent<BoxCollider>().bounds.extents.y;
			
			versionNumberText.transform.position = new Vector3(topRight.x - versionNumberTextHalfWidth, bottomLeft.y+versionNumberTextHalfHeight, versionNumberText.transform.position.z);
			
		}
		

		// Options takes the next slot to the left of quit, on the right-hand cursor.
		if(optionsButton) {
			xRightSpace -= optionsButtonWidth;
			optionsButton.transform.position = new Vector3(xRightSpace, yPosition, zPos);
		}


		if(soundToggleButton) {
			xLeftSpace += soundToggleButtonWidth;
			soundToggleButton.transform.position = new Vector3(xLeftSpace, yPosition, zPos);
		}
		if(musicToggleButton) {
			xLeftSpace += musicToggleButtonWidth;
			musicToggleButton.transform.position = new Vector3(xLeftSpace, yPosition, zPos);
		}
		
		
		// Twitter and Facebook join the top row after the toggles and replace their earlier bottom
		// positions. They stay inactive but still move the cursor.
		if(twitterButton) {
			xLeftSpace += twitterButtonWidth;
			twitterButton.transform.position = new Vector3(xLeftSpace, yPosition, zPos);
		}
		
		if(facebookButton) {
			xLeftSpace += facebookButtonWidth;
			facebookButton.transform.position = new Vector3(xLeftSpace, yPosition, zPos);
		}

		// Recorded last, so LateUpdate treats this screen size as already laid out.
		lastScreenWidth = Screen.width;
		lastScreenHeight = Screen.height;
		
		if(Util.isTV()){
		
		}
	}
}
