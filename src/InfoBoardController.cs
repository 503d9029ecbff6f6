/*
 * Runs the info panel on the title screen. Show turns the panel on and slides it to the origin
 * with a sliding sound, and Hide moves it 220 units below its current height. The home button
 * returns to the main menu through the title screen controller, which Awake looks up, so a click
 * needs Awake to have run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InfoBoardController : ScreenController
{
	public TitleScreenController parentScreenController;

	public override void Start()
	{
	}

	public override void Awake()
	{
		parentScreenController = FindObjectOfType<TitleScreenController>();
	}

	public override void Hide()
	{
		gameObject.SetActive(false);

		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, gameObject.transform.position.y - 220, gameObject.transform.position.z), "ignoretimescale", true, "time", 3.5f,
			"easetype", iTween.EaseType.easeOutElastic, "delay", 0));
	}

	public override void Show()
	{
		gameObject.SetActive(true);

		SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().menuSlidingSound);
		// Reaches x=0, y=0 in half a second on unscaled time, so the slide still plays when
		// Time.timeScale is changed.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, gameObject.transform.position.z), "ignoretimescale", true, "time", 0.5f,
			"easetype", iTween.EaseType.easeInOutBack, "delay", 0f));
	}

	public void ShowWithoutTween()
	{
		gameObject.SetActive(true);
		// Same resting spot as Show, set at once with no sound or animation.
		gameObject.transform.position = new Vector3(0, 0, gameObject.transform.position.z);
	}

	//this function will be called when button was clicked
	public override void HandleButtonClick(GenericButton button)
	{
		// The button is matched by its GameObject name, so renaming it in the scene silently
		// disables this branch.
		if (button.name == "HomeButton")
		{
			SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
			parentScreenController.GotoMainMenu();
		}
	}
}
