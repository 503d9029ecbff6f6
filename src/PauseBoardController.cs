/*
 * Runs the pause panel of the game screen. Show turns the panel on and slides it to the origin
 * with a sliding sound, and Hide drops it 220 units below its current height over 3.5 seconds.
 * ShowWithoutTween places it at the origin at once. Awake finds the game screen controller and
 * stores it, and this panel does nothing with button clicks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseBoardController : ScreenController
{
	public GameScreenController gameScreenController;

	public override void Start()
	{
	}

	public override void Awake()
	{
		gameScreenController = FindObjectOfType<GameScreenController>();
	}

	public override void Hide()
	{
		// Deactivated once the slide-out ends; an inactive object would not run the tween.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, gameObject.transform.position.y - 220, gameObject.transform.position.z), "ignoretimescale", true, "time", 3.5f,
			"easetype", iTween.EaseType.easeOutElastic, "delay", 0, "oncomplete", "Deactivate"));
	}

	public override void Show()
	{
		gameObject.SetActive(true);

		SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().menuSlidingSound);
		// Ignoring the time scale keeps this half-second slide moving whatever Time.timeScale is
		// set to.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, gameObject.transform.position.z), "ignoretimescale", true, "time", 0.5f,
			"easetype", iTween.EaseType.easeInOutBack, "delay", 0f));
	}

	public void ShowWithoutTween()
	{
		gameObject.SetActive(true);
		gameObject.transform.position = new Vector3(0, 0, gameObject.transform.position.z);
	}

	//this function will be called when button was clicked
	public override void HandleButtonClick(GenericButton button)
	{
	}
}
