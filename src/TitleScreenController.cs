/*
 * Runs the title scene: Awake finds the title, info, help, options and level-select boards, and
 * the controller switches between them. A switch usually hides one board, starts a fade, and shows
 * the next board after a short Invoke delay. Start subscribes to the game-services sign-in events,
 * swaps the music, hides the yes/no dialog, resets shared dialog state, and shows a banner ad,
 * plus an interstitial on repeat visits. HandleButtonClick routes each click by the button's
 * object name. Update maps Escape to leaving the open board and F1/F2 to pausing and restoring the
 * time scale. Static counters and flags keep their values across scene loads.
 */
using UnityEngine;

public class TitleScreenController : ScreenController
{
	YesNoDialogController yesNoDialogController;
	public GameObject logoutGameServiceButton;
	private GameServicesManager gameServicesManager;

	public GameObject cantLoginToGameServiceslDialog;
	/// <summary>
	/// Static, so it counts visits across scene reloads; Start increments it and shows an
	/// interstitial on the third visit and every visit after.
	/// </summary>
	private static int numberOfTimesThisScreenHasBeenVisited;
	static bool isMoreAppsCached;

	private InfoBoardController infoBoardController;
	private HelpBoardController helpBoardController;
	private TitleBoardController titleBoardController;
	private OptionsBoardController optionsDialogController;
	private LevelSelectBoardController levelSelectBoardController;
	public SpriteFaderScript spriteFaderScript;
	public AudioClip musicAudioClip2;
	/// <summary>
	/// Static counter of level-select openings; on the fifth opening it wraps to zero and shows an
	/// interstitial.
	/// </summary>
	public static int numOfTimesLevelSelectBoardIsVisited;
	
	public float globalMusicVolume = 1.0f;
	/// <summary>
	/// Set when the more-apps dialog opens; TitleBoardController ignores clicks while it is set,
	/// and it is cleared one second after the dialog is dismissed.
	/// </summary>
	public static bool isMoreAppDialogOpen = false;

	/// <summary>
	/// Remembers a leaderboard request made while signed out, so that OnGameServicesSignInSucceeded
	/// can open the leaderboard afterward.
	/// </summary>
	bool shouldShowLeaderboardAfterGameServiceSignIn = false;
	
	public static bool isFirstInit = true;
	/// <summary>
	/// Debug mode needs both counters above 10 when the title is clicked; the Facebook branch needs
	/// only 3 options clicks.
	/// </summary>
	public int numberOfTimesOptionsIconClicked = 0;
	public int numberOfTimesTitleIsClicked = 0;
	
	/// <summary>
	/// Awake runs before Start, so the board references found here are ready for Start and the
	/// click handlers. FindObjectOfType gives null for any absent board. ShowTitleBoard,
	/// ShowOptionsBoard, ShowMainMenuAfterFade and the Escape handling use some of these references
	/// without checks, so those boards must exist.
	/// </summary>
	public virtual void Awake(){
		Debug.Log("TitleScreenController::Awake");
		base.Awake();
		if(GameObject.Find("Fader")){
			spriteFaderScript = GameObject.Find("Fader").GetComponent<SpriteFaderScript>();
			spriteFaderScript.FadeOut();
		}

		cantLoginToGameServiceslDialog = GameObject.Find("CantLoginToGameServiceslDialog");
		if(cantLoginToGameServiceslDialog) {
			cantLoginToGameServiceslDialog.SetActive(false);
		}

		logoutGameServiceButton = GameObject.Find("LogoutGameServiceButton");
		if(logoutGameServiceButton) {
			logoutGameServiceButton.SetActive(false);
		}
		// Restores the saved card set name, or an empty string when none was saved.
		LevelManager.cardSetName = PlayerPrefs.GetString("selectedCardSetName", string.Empty);
		infoBoardController = FindObjectOfType<InfoBoardController>();
		helpBoardController = FindObjectOfType<HelpBoardController>();
		titleBoardController = FindObjectOfType<TitleBoardController>();
		levelSelectBoardController = FindObjectOfType<LevelSelectBoardController>();
		if(optionsDialogController == null){
			optionsDialogController = FindObjectOfType<OptionsBoardController>();
		}
	}

	/// <summary>
	/// Both answers go through the loading scene: yes opens the game scene for level 1, and no
	/// opens level select.
	/// </summary>
	public void YesNoDialogClosed(){
		if(yesNoDialogController.isYes){
			LoadingScreenController.nextSceneName = LevelManager.GetGameSceneName(1);
			Application.LoadLevel("LoadingScene");
		}
		else{
			LoadingScreenController.nextSceneName = "LevelSelectScene";
			Application.LoadLevel("LoadingScene");
		}
	}
	
	/// <summary>
	/// Removes both handlers so the manager holds no callback into this disabled controller;
	/// removing a handler that was never added does nothing.
	/// </summary>
	public void OnDisable(){
		if(gameServicesManager) {
			gameServicesManager.OnSignInFailedEvent -= new GameServicesManager.GameServiceManagerEvent(OnGameServicesSignInFailed);
			gameServicesManager.OnSignInSucceededEvent -= new GameServicesManager.GameServiceManagerEvent(OnGameServicesSignInSucceeded);
		}
	}

	public void ShowInfoBoard(){
		if(titleBoardController){
			titleBoardController.Hide();
		}
		infoBoardController.Show();
	}

	public void HideInfoBoard(){
		if(infoBoardController){
			infoBoardController.Hide();
		}
		if(titleBoardController){
			titleBoardController.Show();
		}
	}

	/// <summary>
	/// The title board and options board hide at once, and the help board appears 0.45 s later,
	/// when the fade is partway done. Invoke uses scaled time, so while F1 holds Time.timeScale at
	/// 0 the help board does not appear until F2 restores it.
	/// </summary>
	public void ShowHelpBoard(){
		if(titleBoardController) {
			titleBoardController.Hide();
		}

		if(spriteFaderScript) {
			spriteFaderScript.FadeInThenOut();
		}
		Invoke("ShowHelpBoardAfterFade", 0.45f);
		
		if(optionsDialogController){
			optionsDialogController.Hide();
		}
	}
	
	public void HideHelpBoard(){
		if(helpBoardController){
			helpBoardController.Hide();
		}
		if(titleBoardController){
			titleBoardController.Show();
		}
	}

	/// <summary>
	/// Openings 1 to 4 only add to the count; the fifth resets it to 0 and shows an interstitial.
	/// The board then opens after 0.35 s, which is sooner than the help board's 0.45 s.
	/// </summary>
	public void ShowLevelSelectBoard(){
		if(titleBoardController) {
			titleBoardController.Hide();
		}

		if(spriteFaderScript) {
			spriteFaderScript.FadeInThenOut();
		}

		numOfTimesLevelSelectBoardIsVisited++;
		if(numOfTimesLevelSelectBoardIsVisited == 5){
			numOfTimesLevelSelectBoardIsVisited = 0;
			ShowInterstitial();
		}
		Invoke("ShowLevelSelectBoardAfterFade", 0.35f);
	}
	
	public void ShowHelpBoardAfterFade() {
		if(helpBoardController) {
			helpBoardController.Show();
		}
	}
	
	public void ShowLevelSelectBoardAfterFade() {
		if(levelSelectBoardController) {
			levelSelectBoardController.Show();
		}
	}

	public void HideLevelSelectBoard(){
		if(levelSelectBoardController){
			levelSelectBoardController.Hide();
		}
		if(titleBoardController){
			titleBoardController.Show();
		}
	}

	public void OnMoreAppsOpened(string location){
		Debug.Log ("OnMoreAppsOpened");
		isMoreAppDialogOpen = true;
	}
	
	/// <summary>
	/// The flag is cleared one second later through Invoke, so the title board keeps ignoring
	/// clicks briefly after the dialog closes.
	/// </summary>
	public void OnMoreAppsDismissed(string location){
		Debug.Log ("OnMoreAppsDismissed");
		Invoke("TurnOffMoreAppDialogOpenFlag", 1);

	}
	
	
	public void TurnOffMoreAppDialogOpenFlag(){
		isMoreAppDialogOpen = false;
	
	}
	
	public void OnMoreAppsCached(string location){
		Debug.Log ("OnMoreAppsCached");
	}
	
	/// <summary>
	/// Escape checks in order: a visible options board returns to the menu and hides options at
	/// once; then an active level-select board; then a help board that is both visible and active;
	/// otherwise the exit confirmation opens.
	/// </summary>
	public override void Update(){
		base.Update();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(optionsDialogController && optionsDialogController.IsVisible()){
				GotoMainMenu();
				optionsDialogController.Hide();
			}
			else 
			if(levelSelectBoardController && levelSelectBoardController.gameObject.activeSelf){
				GotoMainMenu();
			}
			else
			if(helpBoardController.IsVisible() && helpBoardController.gameObject.activeSelf){
				GotoMainMenu();
			}
			else{
				FindObjectOfType<UIEvents>().ShowExitConfirmDialog();
			}
		}

		// The time scale is saved only when it is positive, so pressing F1 twice keeps the value
		// from before the pause instead of 0, and F2 restores it.
		if(Input.GetKeyDown(KeyCode.F1)){
			GameEventManager.TriggerGamePause();
			if(Time.timeScale > 0){
				mOriginalTimeScale = Time.timeScale;
			}
			Time.timeScale = 0;
		}
		else
		if(Input.GetKeyDown(KeyCode.F2)){
			GameEventManager.TriggerGameUnpause();
			Time.timeScale = mOriginalTimeScale;
		}
	}

	public void Quit(){
		Application.Quit();

	}

	public void GotoMainMenu(){
		if(spriteFaderScript) {
			spriteFaderScript.FadeInThenOut();
		}
		Invoke("ShowMainMenuAfterFade", 0.45f);
	}
	
	/// <summary>
	/// Each Hide method also calls titleBoardController.Show when the title board exists, so Show
	/// can run four times here, and each call restarts the slide and its sound.
	/// </summary>
	public void ShowMainMenuAfterFade() {
		HideInfoBoard();
		HideHelpBoard();
		HideLevelSelectBoard();
		
		titleBoardController.Show();
	}

	/// <summary>
	/// Called before the scene switches to the arcade game; it releases the manager's buttons and
	/// removes the failure handler, while the success handler stays until OnDisable.
	/// </summary>
	public void CleanupGameServices() {
		gameServicesManager = FindObjectOfType<GameServicesManager>();
		if (gameServicesManager) {
			gameServicesManager.ReleaseButtons();
			gameServicesManager.OnSignInFailedEvent -= new GameServicesManager.GameServiceManagerEvent(OnGameServicesSignInFailed);
		}
	}

	/// <summary>
	/// Each handler is removed before it is added, so a repeated Start does not leave duplicate
	/// subscriptions.
	/// </summary>
	public override void Start(){
		gameServicesManager = FindObjectOfType<GameServicesManager>();
		if(gameServicesManager){
			gameServicesManager.OnSignInFailedEvent -= new GameServicesManager.GameServiceManagerEvent(OnGameServicesSignInFailed);
			gameServicesManager.OnSignInFailedEvent += new GameServicesManager.GameServiceManagerEvent(OnGameServicesSignInFailed);
			
			gameServicesManager.OnSignInSucceededEvent -= new GameServicesManager.GameServiceManagerEvent(OnGameServicesSignInSucceeded);
			gameServicesManager.OnSignInSucceededEvent += new GameServicesManager.GameServiceManagerEvent(OnGameServicesSignInSucceeded);
		}
		
		
		Debug.Log("TitleScreenController::Start gameServicesManager="+gameServicesManager);
		SoundFxManager.GetInstance().StopAllSounds();
		MusicManager musicManager = MusicManager.GetInstance();
		if(musicManager){
			musicManager.SwapMusic(musicAudioClip);
		}
		else	
		{
		}
		
		yesNoDialogController = FindObjectOfType<YesNoDialogController>();
		if(yesNoDialogController){
			yesNoDialogController.SlideToHide();
		}
		
		GenericDialogController.isDialogVisible = false;
		GenericDialogController.currentlyVisibleDialog = null;
		
		// The ratio of the current screen size to originalGUIWidth and originalGUIHeight; OnGUIOLD
		// uses it to scale the GUI matrix.
		guiScaleVector = new Vector3(Screen.width / originalGUIWidth, Screen.height / originalGUIHeight, 1);
		AdjustPositions();
		
		if(SystemInfo.deviceModel == "Amazon KFTT" || SystemInfo.deviceModel == "Amazon KFJWI" || SystemInfo.deviceModel == "Amazon KFJWA"){
		}

		Debug.Log("Titlscreen step5");
		ShowBannerAd(true);
	
		Debug.Log("disabling gameservices related buttons");
		
		// For example, visit 1 and visit 2 show no interstitial, while visit 3 and every later
		// visit do.
		numberOfTimesThisScreenHasBeenVisited ++;
		Debug.Log ("numberOfTimesThisScreenHasBeenVisited="+numberOfTimesThisScreenHasBeenVisited);
		if(numberOfTimesThisScreenHasBeenVisited > 2){
    		ShowInterstitial();
		}
		SetupAds();

	}

	public void OnApplicationFocus(bool isGoingToFocus) {
		if (!isGoingToFocus) {
		}
	}
	
	public override void AdjustPositions(){
	}
	
	void OnDestroy(){
	}
	
	/// <summary>
	/// Does nothing when no active PromoPopup exists. The popup starts 30 units below
	/// bottomPosition and eases up over 3.2 s until its centre is half the sprite height above
	/// bottomPosition.
	/// </summary>
	public override void OnPromoImageLoaded(Texture2D texture){
		Debug.Log("OnPromoImageLoaded");
		GameObject promoPopup = GameObject.Find("PromoPopup");
		Transform promoPopupTransform = promoPopup ? promoPopup.transform : null;
		if(promoPopupTransform){
			PromoPopupController promoPopupController = promoPopupTransform.GetComponent<PromoPopupController>();
			promoPopupController.SetPromoLink(promoURL);
			promoPopupController.SetPromoImage(texture);
			promoPopupTransform.transform.position = new Vector3(promoPopupTransform.transform.position.x,  bottomPosition.y - 30, promoPopupTransform.transform.position.z);
			
			Bounds spriteBounds = promoPopupTransform.GetComponent<SpriteRenderer>().sprite.bounds;
			iTween.MoveTo(promoPopupTransform.gameObject , iTween.Hash("y", bottomPosition.y + spriteBounds.size.y/2, "time", 3.2f, "delay", 0, "easeType", iTween.EaseType.easeInOutExpo));
		}
	}

	/// <summary>
	/// The title, options and help boards are all used without checks, so each must exist; the
	/// banner ad is shown again as well.
	/// </summary>
	public override void ShowTitleBoard(){
		titleBoardController.Show();
		optionsDialogController.Hide();
		helpBoardController.Hide();

		ShowBannerAd(true);
	}

	public void ShowOptionsBoard(){
		titleBoardController.Hide();
		optionsDialogController.Show();
	}

	/// <summary>
	/// The pending flag is cleared after every successful sign-in, whether or not the leaderboard
	/// was opened.
	/// </summary>
	private void OnGameServicesSignInSucceeded(){
		if(shouldShowLeaderboardAfterGameServiceSignIn) {
			if(gameServicesManager.IsSignedIn()) {
				gameServicesManager.OnLeaderboardButtonClicked();
			}
		}
		
		shouldShowLeaderboardAfterGameServiceSignIn = false;
		
	}
	
	/// <summary>
	/// Any running tween on the dialog is stopped before the 0.3 scale punch over 6 s starts, so
	/// repeated failures do not stack punches.
	/// </summary>
	private void OnGameServicesSignInFailed(){
		if(cantLoginToGameServiceslDialog) {
			cantLoginToGameServiceslDialog.SetActive(true);
			iTween.Stop(cantLoginToGameServiceslDialog);
			iTween.PunchScale(cantLoginToGameServiceslDialog, new Vector3(0.3f, 0.3f, 0.3f), 6);
			
		}
	}		

	/// <summary>
	/// The saved GUI matrix is restored afterward, so the scaling does not carry over to other GUI
	/// drawing.
	/// </summary>
	void OnGUIOLD () {
		GUI.skin = guiSkin;
		
		Matrix4x4 backupMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, guiScaleVector);
		if(shouldShowSignupPopUp){
			GUI.Window (0, new Rect( (originalGUIWidth/2 - signupPopupWindowWidth/2), 10, signupPopupWindowWidth, signupPopupWindowHeight), ShowSignupGUI, "Signup");
		}
		GUI.matrix = backupMatrix;
	}

	/// <summary>
	/// Shows the two-button prompt; the answer is acted on in YesNoDialogClosed.
	/// </summary>
	public void PromptToLoadGame(){
		yesNoDialogController.SetText("You have previously\nsaved a puzzle in progress.\n\nDo you want to\ncontinue the puzzle?");
		yesNoDialogController.Show(true, false);
	}

	/// <summary>
	/// When signed out, this starts a login, and the leaderboard opens later from
	/// OnGameServicesSignInSucceeded; with no manager nothing happens.
	/// </summary>
	public void OnLeaderboardButtonClicked(){
		if(gameServicesManager) {
			if(gameServicesManager.IsSignedIn()) {
				gameServicesManager.OnLeaderboardButtonClicked();
			}else{
				shouldShowLeaderboardAfterGameServiceSignIn = true;
				gameServicesManager.OnLoginButtonClicked();
			}
		}
	}
	
	/// <summary>
	/// Every click is dropped while any dialog is visible. doQuickGame is cleared on every click
	/// that gets past that check, before routing. The TitlePlane check stands apart from the
	/// else-if chain that follows.
	/// </summary>
	public override void HandleButtonClick (GenericButton button){
		Debug.Log("TitleScreenCOntroller::HandleButtonClick button.name="+button.name);
		if(UIEvents.instance.visibleDialogCount > 0){
			return;
		}
		LevelManager.doQuickGame = false;
		if(button.name == "TitlePlane"){
			numberOfTimesTitleIsClicked ++;
			// Needs more than 10 clicks of each kind, in any order, for example 11 and 11. It also
			// refreshes the level-select buttons and reveals the logout button.
			if(numberOfTimesTitleIsClicked > 10 && numberOfTimesOptionsIconClicked > 10){
				LManager.DEBUG_MODE = true;
				levelSelectBoardController.UpdateButtons();
				if(logoutGameServiceButton) {
					logoutGameServiceButton.SetActive(true);
				}
			}
		}
		if(button.name == "ArcadeButton"){
			// This leaves the scene, so the game-services handlers are cleaned up first.
			CleanupGameServices();
			LoadingScreenController.nextSceneName = "ArcadeGameScene";
			Application.LoadLevel("LoadingScene");

		}
		else
		if(button.name == "ChallengesButton"){
			ShowLevelSelectBoard();
		}
		else
		if(button.name == "OptionsButton" || button.name == "OptionsIcon") {
			numberOfTimesOptionsIconClicked ++;
			ShowOptionsBoard();
			if(button.name == "OptionsButton"){
				
			}
		}

		else
		if(button.name == "CloseOptionsDialogButton"){
			ShowTitleBoard();
		}
		else
		if(button.name == "CloseHelpDialogButton"){
			ShowTitleBoard();

		}
		else
		if(button.name == "TwitterIcon"){
			Application.OpenURL("https://twitter.com/examplestudio");

		}
		else
		if(button.name == "ShareIcon"){
			
		}
		else
		if(button.name == "FacebookIcon"){
			// Also turns on debug mode once the options icon has been clicked at least three
			// times.
			if(numberOfTimesOptionsIconClicked >= 3) {
				LManager.DEBUG_MODE = true;
			}
			Application.OpenURL("https://www.facebook.com/pages/ExampleStudio/000000000000000");
		}
		else
		if(button.name == "HelpButton" || button.name == "HelpIcon"){
			ShowHelpBoard();
		}
		else
		if(button.name == "QuitButton" || button.name == "QuitIcon"){
			Debug.Log ("QUitButton clicked");
			FindObjectOfType<UIEvents>().ShowExitConfirmDialog();

		}
		else
		if(button.name == "MoreGamesButton"){
		}
		else
		if(button.name == "SignupButton"){
			shouldShowSignupPopUp = true;
			isSignupPopUpOpen = true;
		}
		else
		if(button.name == "LogoutGameServiceButton") {
			if(gameServicesManager) {
				gameServicesManager.OnLogoutButtonClicked();
			}
		}
		else
		if(button.name == "LoginGameServiceButton") {
			if(gameServicesManager) {
				gameServicesManager.OnLoginButtonClicked();
			}
		}
		else 
		if(button.name == "LeaderboardButton"){
			OnLeaderboardButtonClicked();
		}
		else
		if(button.name == "AchievementButton"){
			if(gameServicesManager) {
				gameServicesManager.OnAchievementButtonClicked();
			}
		}
		else
		if(button.name == "SoundToggle"){
			// The cast requires the clicked button to be a ToggleButton; its current IsOn value
			// goes straight to the manager.
			SoundFxManager.GetInstance().TurnOn(((ToggleButton)button).IsOn());
		}
		else
		if(button.name == "MusicToggle"){
			MusicManager.GetInstance().TurnOn(((ToggleButton)button).IsOn());
		}
	}
}
