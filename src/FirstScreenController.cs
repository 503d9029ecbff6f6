/*
 * Splash screen: fits the camera, sets up ads, then loads the title scene after 30 frames.
 */
using UnityEngine;

public class FirstScreenController:ScreenController
{
	private int counter=30;
	public override void Start()
	{
		Screen.fullScreen=false;
		Debug.Log("FirstScreenController");

		Util.FitAspectRatio(14f, 10f, Camera.main);
		SetupAds();
	}

	public override void Update()
	{
		counter--;
		if (counter==0)
			Application.LoadLevel("TitleScene");
	}
}
