/*
 * Shows the end-of-game screen. Start plays two victory clips through SoundFxManager and fits the
 * camera, while Update and OnGUI do nothing. HandleButtonClick maps button names to actions:
 * quitting, returning to the title scene, opening external pages with a click sound, or setting
 * the inherited signup pop-up flags.
 */
using UnityEngine;

public class GameWonScreenController:ScreenController
{
	private TextMesh countdownTextMesh;
	public AudioClip winGameSound;
	public AudioClip winGameSound2;
	private int counter=600;
	public override void Start()
	{
		base.Start();

		SoundFxManager.GetInstance().Play(winGameSound);
		SoundFxManager.GetInstance().Play(winGameSound2);


		Util.FitAspectRatio(14f, 10f, Camera.main);
		
		GameObject signupButton=GameObject.Find("SignupButton");
	}

	public override void Update()
	{
	}

	private void OnGUI()
	{}
	
	public void GotoMainMenu()
	{
		Application.LoadLevel("TitleScene");
	}

	public override void HandleButtonClick(GenericButton button)
	{
		if (button.name=="QuitButton")
		{
			Application.Quit();
		}
		
		if (button.name=="BackButton")
		{
			Application.LoadLevel("TitleScene");
		}
		
		if (button.name=="TwitterIcon")
		{
			SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
			Application.OpenURL("https://twitter.com/tallenowebsite");
		}
		
		if (button.name=="FacebookIcon")
		{
			SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
			Application.OpenURL("https://www.facebook.com/pages/Tallenocom/100000000000000");
		}
		
		if (button.name=="SignupButton")
		{
			// Both inherited signup flags are set together; this class does not read them.
			shouldShowSignupPopUp=true;
			isSignupPopUpOpen=true;
		}
		if (button.name=="MoreGamesButton")
		{
			Application.OpenURL("http://talleno.com/apps/");
		}
		
		if (button.name=="FreeGamesButton")
		{
		}
	}
}
