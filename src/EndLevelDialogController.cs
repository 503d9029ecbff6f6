/*
 * Runs an end-of-level results dialog in two modes. In score mode, StartCounting lights up to
 * three stars one second apart, counts the score up, then shows the best score. In time mode,
 * StartCountingTime counts the elapsed time, then shows time and move records. Both start methods
 * hide every result message and button, and both paths end in ShowButtons, which offers
 * continue/quit or retry/quit-after-fail by comparing score with minimumScoreToContinue.
 * isCountingDone is set when counting finishes and gates HandleButtonClick, which moves to the
 * next level, reloads the current scene or returns to the title scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System.Collections.Generic;
using TMPro;

/// <summary>
/// Relies on GenericDialogController for mContinueButton, buttonController, Show and SlideToHide,
/// which are used here but not declared.
/// </summary>
public class EndLevelDialogController : GenericDialogController
{

	public delegate void EndLevelDialogControllerEvent();
	public static event EndLevelDialogControllerEvent DialogClosedEvent;

	/// <summary>
	/// Found in Awake on scoreTextField, but replaced by the one on scoreTMP when that child
	/// exists, because that assignment runs second.
	/// </summary>
	protected CountingText scoreCountingText;
	public GameObject scoreTextField;
	protected CountingText bonusCountingText;

	public GameObject bestScoreTextField;

	public TimeCountingText timeCountingText;

	private static string COUNTING_BONUS = "COUNTING_BONUS";
	private static string COUNTING_WIN_BONUS = "COUNTING_WIN_BONUS";
	private static string COUNTING_FINAL_SCORE = "COUNTING_FINAL_SCORE";

	protected CountingText bestScoreCountingText;


	public float scoreCountingTimeInSeconds = 1.5f;

	public List<GameObject> starsArrayList = new List<GameObject>();
	private List<GameObject> starsOffArrayList = new List<GameObject>();

	private string countingStage = COUNTING_BONUS;

	public TextMeshPro scoreTMP;
	public TextMeshPro bestScoreTMP;

	public GameObject newHighScoreMessage;
	public GameObject newBestNumberOfMovesMessage;

	public string loseLevelMessage;

	public GameObject restartButton;
	public GameObject quitButton;

	public GameObject failedText;

	public GameObject text;

	/// <summary>
	/// Set only when a score or time count completes; until then HandleButtonClick ignores every
	/// click.
	/// </summary>
	public bool isCountingDone;

	/// <summary>
	/// One clip per star, in order; ShowStars stops at this array's length, so it also caps how
	/// many stars light up.
	/// </summary>
	public AudioClip[] starSounds;
	public AudioClip newHighScoreSound;

	/*
	 * Button shown when player fails
	 */
	public GameObject restartAfterFailButton;
	public GameObject quitAfterFailButton;

	/// <summary>
	/// Splits win from lose: a score at or above it shows continue/quit and unlocks the next level,
	/// and a score below it shows GAME OVER and the after-fail buttons.
	/// </summary>
	public int minimumScoreToContinue;
	/// <summary>
	/// Overwritten in StartCounting with a value derived from the score, whatever the caller
	/// passes.
	/// </summary>
	public int numOfStarsEarned;

	public float totalPercentEarned;

	public AudioClip loseEndDingSound;
	public AudioClip winEndDingSound;
	public AudioClip endCountingAudioClip;

	public int score;
	public int bonusScore;
	public int bestScore;
	public int numberOfMoves;
	public int previousBestNumberOfMoves;
	public int previousBestScore;
	public float previousBestTimeInSeconds;
	public float timeInSeconds;
	public GameObject youWinText;

	public string[] starMessages;

	public GameObject twitterIcon;
	public GameObject facebookIcon;
	public GameObject shareIcon;

	public TextMeshPro timeTMP;
	public TextMeshPro previousBestTimeTMP;

	public TextMeshPro numberOfMovesTMP;
	public TextMeshPro previousBestNumberOfMovesTMP;

	public override void Start ()
	{
		base.Start ();


	}

	/// <summary>
	/// Caches optional children by name so later methods can null-check them, blanks the record
	/// texts and hides share icons until ShowButtons, then runs the base Awake.
	/// </summary>
	public override void Awake(){

		youWinText = Util.FindInChildren (gameObject, "YouWinText");

		if (Util.FindInChildren (gameObject, "BestTimeText")) {
			previousBestTimeTMP = Util.FindInChildren (gameObject, "BestTimeText").GetComponent<TextMeshPro> ();
		}

		if (Util.FindInChildren (gameObject, "TimeText")) {
			timeTMP = Util.FindInChildren (gameObject, "TimeText").GetComponent<TextMeshPro> ();
		}

		if (Util.FindInChildren (gameObject, "NewHighScoreMessage")) {
			newHighScoreMessage = Util.FindInChildren (gameObject, "NewHighScoreMessage").gameObject;
		}

		if (Util.FindInChildren (gameObject, "BestNumberOfMovesText")) {
			previousBestNumberOfMovesTMP = Util.FindInChildren (gameObject, "BestNumberOfMovesText").GetComponent<TextMeshPro> ();
		}

		if (Util.FindInChildren (gameObject, "NewBestNumerOfMovesMessage")) {
			newBestNumberOfMovesMessage = Util.FindInChildren (gameObject, "NewBestNumerOfMovesMessage").gameObject;
		}


		if (previousBestTimeTMP) {
			previousBestTimeTMP.text = string.Empty;
		}


		if (previousBestNumberOfMovesTMP) {
			previousBestNumberOfMovesTMP.text = string.Empty;
		}

		if (Util.FindInChildren (gameObject, "NumberOfMovesText")) {
			numberOfMovesTMP = Util.FindInChildren (gameObject, "NumberOfMovesText").GetComponent<TextMeshPro> ();
			numberOfMovesTMP.text = string.Empty;
		}



		if (Util.FindInChildren (gameObject, "BestScoreText")) {
			bestScoreTMP = Util.FindInChildren (gameObject, "BestScoreText").GetComponent<TextMeshPro> ();
		}

		if (Util.FindInChildren (gameObject, "ScoreText")) {
			scoreTMP = Util.FindInChildren (gameObject, "ScoreText").GetComponent<TextMeshPro> ();
		}

		if (scoreTextField) {
			scoreCountingText = scoreTextField.GetComponent<CountingText> ();
		}

		if (scoreTMP) {
			scoreCountingText = scoreTMP.GetComponent<CountingText> ();
		}

		if (bestScoreTextField) {
			bestScoreCountingText = bestScoreTextField.GetComponent<CountingText> ();
		}

		// Same precedence as the score counter: the BestScoreText counter wins over
		// bestScoreTextField.
		if (bestScoreTMP) {
			bestScoreCountingText = bestScoreTMP.GetComponent<CountingText> ();
		}

		if (timeTMP) {
			timeCountingText = timeTMP.GetComponent<TimeCountingText> ();
		}


		// Unlike the optional lookups above, these two results are dereferenced directly, so the
		// dialog's hierarchy must contain QuitButton and RestartButton.
		quitButton = Util.FindInChildren (gameObject, "QuitButton").gameObject;
		restartButton = Util.FindInChildren (gameObject, "RestartButton").gameObject;



		if (transform.Find ("QuitAfterFailButton")) {
			quitAfterFailButton = transform.Find ("QuitAfterFailButton").gameObject;
		}

		if (transform.Find ("RestartAfterFailButton")) {
			restartAfterFailButton = transform.Find ("RestartAfterFailButton").gameObject;
		}

		if (transform.Find ("TwitterIcon")) {
			twitterIcon = Util.FindInChildren (gameObject, "TwitterIcon").gameObject;
		}

		if (transform.Find ("FacebookIcon")) {
			facebookIcon = Util.FindInChildren (gameObject, "FacebookIcon").gameObject;
		}

		if (transform.Find ("ShareIcon")) {
			shareIcon = Util.FindInChildren (gameObject, "ShareIcon").gameObject;
		}

		if (twitterIcon) {
			twitterIcon.SetActive (false);
		}

		if (facebookIcon) {
			facebookIcon.SetActive (false);
		}

		if (shareIcon) {
			shareIcon.SetActive (false);
		}

		if (Util.FindInChildren (gameObject, "FailedText")) {
			failedText = Util.FindInChildren (gameObject, "FailedText").gameObject;
		}

		base.Awake ();
	}

	#region CountingTime
	/// <summary>
	/// Time mode: forces the win path, hides all results and buttons, shows the previous best time,
	/// and starts the time count.
	/// </summary>
	public virtual void StartCountingTime(float targetTimeInSeconds, float previousBestTimeInSeconds){



		// With score 10 and minimum 0, every score check passes, so ShowButtons always offers
		// continue and quit in this mode.
		score = 10;
		minimumScoreToContinue = 0;
		timeInSeconds = targetTimeInSeconds;
		this.previousBestTimeInSeconds = previousBestTimeInSeconds;

		if (newHighScoreMessage) {
			newHighScoreMessage.SetActive (false);
		}

		if (newBestNumberOfMovesMessage) {
			newBestNumberOfMovesMessage.SetActive (false);
		}


		if (failedText) {
			failedText.SetActive (false);
		}

		if (quitAfterFailButton) {
			quitAfterFailButton.SetActive (false);
		}


		if (restartAfterFailButton) {
			restartAfterFailButton.SetActive (false);
		}

		if (quitButton) {
			quitButton.SetActive (false);
		}

		if (restartButton) {
			restartButton.SetActive (false);
		}

		if (bestScoreCountingText) {
			bestScoreCountingText.SetText (string.Empty);
		}

		if (scoreCountingText) {
			scoreCountingText.SetText (string.Empty);
		}

		if (previousBestTimeTMP) {
			

			// A previous best of 0 or less means no record exists, so the line stays blank.
			if (previousBestTimeInSeconds > 0) {
				previousBestTimeTMP.text = "PREVIOUS BEST: " + Util.GetTimeTextFromSeconds (previousBestTimeInSeconds);
			} else {
				previousBestTimeTMP.text = string.Empty;
			}
		}

		if (timeCountingText) {

			float timeInSecondsToCount = 3f;


			// A 45-second result counts up in 0.25 s; a 90-second result takes 3 s.
			if (targetTimeInSeconds < 60) {
				timeInSecondsToCount = .25f;
			}

			timeCountingText.StartCountingTime (0, targetTimeInSeconds, timeInSecondsToCount, string.Empty, string.Empty);

			// Completion comes back through OnCountingCompleted, where the timeCountingText branch
			// schedules ShowBestTime.
			timeCountingText.AddListener(gameObject);

		} else if (timeTMP) {
			timeTMP.text = Util.GetTimeTextFromSeconds (targetTimeInSeconds);

			// With no counter to call back, the time is done at once.
			isCountingDone = true;
			Invoke ("ShowBestTime", .25f);
		}

	}

	/// <summary>
	/// Shows time and move records, then the buttons; it is reached from either branch of
	/// StartCountingTime after a 0.25 s delay.
	/// </summary>
	public virtual void ShowBestTime(){

		// Lower times are better, and a stored best of 0 never triggers the message because no
		// time is below zero.
		if (newHighScoreMessage && previousBestTimeInSeconds > timeInSeconds) {
			newHighScoreMessage.SetActive (true);

			if (newHighScoreMessage.GetComponent<PulsationScript> ()) {
				newHighScoreMessage.GetComponent<PulsationScript> ().StartPulsating ();
			}
		}

		if (numberOfMovesTMP) {



			if (numberOfMovesTMP.GetComponent<PulsationScript> ()) {
				numberOfMovesTMP.GetComponent<PulsationScript> ().StartPulsating ();
			}
			numberOfMovesTMP.text = numberOfMoves + " MOVES";

			// A previous best of 0 means no record, so the first completion never counts as a new
			// best; after that, fewer moves win, e.g. 12 against 15.
			if (newBestNumberOfMovesMessage && previousBestNumberOfMoves != 0 && numberOfMoves < previousBestNumberOfMoves) {
				newBestNumberOfMovesMessage.SetActive (true);

				if (newBestNumberOfMovesMessage.GetComponent<PulsationScript> ()) {
					newBestNumberOfMovesMessage.GetComponent<PulsationScript> ().StartPulsating ();
				}

			}

			if (previousBestNumberOfMovesTMP) {
				
				if (previousBestNumberOfMoves > 0) {
					previousBestNumberOfMovesTMP.text = "PREVIOUS BEST: " + previousBestNumberOfMoves;
				} else {
					previousBestNumberOfMovesTMP.text = string.Empty;
				}
			}

		}
		ShowButtons ();
	}

	#endregion
	/// <summary>
	/// Score mode: hides all results and buttons, stores the result values, derives the star count,
	/// and starts the star sequence that leads into the score count.
	/// </summary>
	public virtual void StartCounting(int score, int bestScore, int bonusScore, int numOfStarsEarned, string[] starMessages){

		if (newBestNumberOfMovesMessage) {
			newBestNumberOfMovesMessage.SetActive (false);
		}
	

		if (newHighScoreMessage) {
			newHighScoreMessage.SetActive (false);
		}

		if (failedText) {
			failedText.SetActive (false);
		}

		if (quitAfterFailButton) {
			quitAfterFailButton.SetActive (false);
		}


		if (restartAfterFailButton) {
			restartAfterFailButton.SetActive (false);
		}

		if (quitButton) {
			quitButton.SetActive (false);
		}

		if (restartButton) {
			restartButton.SetActive (false);
		}

		this.score = score;
		this.starMessages = starMessages;
		this.bestScore = bestScore;
		this.bonusScore = bonusScore;
		this.numOfStarsEarned = numOfStarsEarned;

		// Uses whatever minimumScoreToContinue already holds; this method does not reset it.
		if (score < minimumScoreToContinue) {
			youWinText.GetComponent<TextMeshPro> ().text = "GAME OVER";
		} else if (text) {
			text.SetActive (true);
		}


		if (newHighScoreMessage) {
			newHighScoreMessage.SetActive (false);
		}

		if (bestScoreCountingText) {
			bestScoreCountingText.SetText (string.Empty);
		}

		if (scoreCountingText) {
			// Starts the counter display at 0, matching the value the count later begins from.
			scoreCountingText.SetText ("0");
		}

		// score / 10 is integer division, so 27 gives 2 stars and 45 gives 4, capped to 3;
		// negative scores below -9 give a negative count, and the star loop then does nothing.
		numOfStarsEarned = Mathf.FloorToInt (score / 10);

		if (numOfStarsEarned > 3) {
			numOfStarsEarned = 3;
		}
		this.numOfStarsEarned = numOfStarsEarned;

		// Started by name, so the coroutine could also be stopped by name.
		StartCoroutine ("ShowStars");

		Debug.Log ("StartCounting score=" + score + " bestScore=" + bestScore + " numOfStarsEarned=" + numOfStarsEarned);
	}

	/// <summary>
	/// Lights one star per second, then starts the score count.
	/// </summary>
	IEnumerator ShowStars(){

		for (int i = 0; i < numOfStarsEarned; i++) {

			// Ends early when there are fewer sounds than earned stars, so the score count still
			// starts.
			if (i >= starSounds.Length) {
				break;
			}

			SoundFxManager.GetInstance ().Play (starSounds [i]);

			// Needs a star object and a message at index i; starsArrayList and starMessages must
			// hold at least as many entries as stars lit.
			EndStarScript starScript = starsArrayList [i].GetComponent<EndStarScript> ();
			starScript.message = starMessages [i];
			starScript.messageTMP = this.transform.Find ("MessageText").GetComponent<TextMeshPro>();
			starScript.StartGlowing ();

			yield return new WaitForSeconds (1);
		}

		// A null sender tells OnCountingCompleted to start the score count rather than treat a
		// count as finished.
		OnCountingCompleted (null);

	}

	/// <summary>
	/// Dispatches on the sender: null starts the score count and registers for its completion; the
	/// score counter leads to ShowBestScore; the time counter leads to ShowBestTime.
	/// </summary>
	public virtual void OnCountingCompleted(CountingText sender)
	{
		float maxPercentToCount = 100;
		// Dividing by 100 cancels the factor of 100, so this is scoreCountingTimeInSeconds, 1.5 s
		// by default.
		float timeToCountInPercent = scoreCountingTimeInSeconds * maxPercentToCount / 100;



		if (sender == null) {

			scoreCountingText.AddListener (gameObject);

			scoreCountingText.StartCounting (0, score, timeToCountInPercent, "");
			// Adds 100 on each score-count start and is never reset in this class.
			totalPercentEarned += maxPercentToCount;

		}

		if (sender == scoreCountingText) {
		
			isCountingDone = true;

			if (scoreCountingText.GetComponent<EndStarScript>()) {
				scoreCountingText.GetComponent<EndStarScript>().StartGlowing ();
			}

			if (score >= minimumScoreToContinue) {
				SoundFxManager.GetInstance().Play(winEndDingSound);
			}

			// The short delay lets the final count show before the best score and buttons appear.
			Invoke ("ShowBestScore", .25f);

		} else if(sender == timeCountingText){
			
			isCountingDone = true;
			Invoke ("ShowBestTime", .25f);

		}
	

	}



	/// <summary>
	/// Shows the best score, unlocks the next level on a win, then reveals the buttons.
	/// </summary>
	public virtual void ShowBestScore(){

		if (bestScoreCountingText) {
			bestScoreCountingText.SetText ("BEST: " + bestScore);

			// The best-score object must carry an EndStarScript, because its result is not
			// null-checked.
			bestScoreCountingText.GetComponent<EndStarScript> ().StartGlowing ();
		} 

		// Unlocks the level after the current one when the score count completes at or above the
		// minimum needed to continue.
		if (score >= minimumScoreToContinue) {
			LevelManager.SetUnlocked (LevelManager.levelNo + 1);
		}



		ShowButtons ();


	}


	/// <summary>
	/// The win/lose choice repeats the minimumScoreToContinue test, so the buttons always match the
	/// title text and the unlock.
	/// </summary>
	public virtual void ShowButtons(){

		if (score >= minimumScoreToContinue) {
			
			if (mContinueButton) {
				mContinueButton.SetActive (true);
				mContinueButton.GetComponent<PunchToScale> ().StartPunching (Vector3.one);
			}
			quitButton.SetActive (true);
			quitButton.GetComponent<PunchToScale> ().StartPunching (Vector3.one);

		} else {

			// On failure, the star message text is replaced with loseLevelMessage, and both
			// after-fail buttons are used without null checks.
			transform.Find ("MessageText").GetComponent<TextMeshPro>().text = loseLevelMessage;

			restartAfterFailButton.SetActive (true);
			restartAfterFailButton.GetComponent<PunchToScale> ().StartPunching (Vector3.one);

			quitAfterFailButton.SetActive (true);
			quitAfterFailButton.GetComponent<PunchToScale> ().StartPunching (Vector3.one);

		}

		if (twitterIcon) {
			twitterIcon.SetActive (true);
		}

		if (facebookIcon) {
			facebookIcon.SetActive (true);
		}

		if (shareIcon) {
			shareIcon.SetActive (true);
		}

		if (buttonController) {
			// Focus goes to the first button shown: continue (or quit without one), or retry on failure.
			GameObject focusedButton = score < minimumScoreToContinue ? restartAfterFailButton : (mContinueButton ? mContinueButton : quitButton);
			buttonController.SetActiveButton (focusedButton.GetComponent<GenericButton>());
		}
	}
	
	// Update is called once per frame
	public override void Update ()
	{

	
	}

	public override void onShowingAnimationCompleted(){
	}

	public virtual void SetShareMessage(string shareMessage){

	}
	 
	/// <summary>
	/// Resets visuals each time the dialog is shown: stars hidden, buttons and failed text off, so
	/// the counting sequence reveals them again.
	/// </summary>
	public override void Show (bool shouldShow, bool shouldAdjustPosition)
	{
		base.Show (shouldShow, shouldAdjustPosition);


		youWinText.GetComponent<PulsationScript> ().StartPulsating ();


		if (score >= previousBestScore) {
			if(newHighScoreMessage){
				newHighScoreMessage.SetActive (false);
			}

		}


		// Every entry in starsArrayList must have an EndStarScript.
		for (int i = 0; i < starsArrayList.Count; i++) {


			starsArrayList [i].GetComponent<EndStarScript>().Hide();
		}


		if (mContinueButton) {
			mContinueButton.SetActive (false);
		}
		if (quitButton) {
			quitButton.SetActive (false);
		}
		if (restartButton) {
			restartButton.SetActive (false);
		}

		if (failedText) {
			failedText.SetActive (false);
		}

	}

	/// <summary>
	/// Ignores clicks until counting is done, plays the click sound, then acts on the button's
	/// GameObject name; the names are distinct, so at most one branch runs.
	/// </summary>
	public override void HandleButtonClick (GenericButton button)
	{
		Debug.Log ("EndLevelDialogController HandleButtonClick isCountingDone=" + isCountingDone);
		if(!isCountingDone){
			return;
		}


		SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);

		if (button.name == "ContinueButton") {

			// If levelNo is 5 of 5, it becomes 6, which exceeds numberOfLevels, so GameWonScene
			// loads instead of Level6.
			LevelManager.levelNo++;
			
			if(LevelManager.levelNo> LevelManager.numberOfLevels){
				Application.LoadLevel ("GameWonScene");
			
			}else{
				Debug.Log("Loading Level" + LevelManager.levelNo);
				LoadingScreenController.nextSceneName = "Level"+LevelManager.levelNo;
				Application.LoadLevel("LoadingScene");

				SlideToHide();
			}
			
		} 

		// Reloads the current scene by name, so the level starts over from its initial state.
		if (button.name == "RestartButton" || button.name == "RestartAfterFailButton") {
			
			SlideToHide();
			
			
			Application.LoadLevel(Application.loadedLevelName);

		}	 
		
		// Stops the music before going to the title, and routes through LoadingScene just as
		// continuing does.
		if (button.name == "QuitButton" || button.name == "QuitAfterFailButton") {
			
			MusicManager.GetInstance().StopMusic();
			LoadingScreenController.nextSceneName = "TitleScene";
			Application.LoadLevel("LoadingScene");
			
		}


	}
	
	
}
