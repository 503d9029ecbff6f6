using UnityEngine;
using System.Linq;

public class LoadingScreenController : ScreenController {
	/// <summary>
	/// This is static so a caller can set it before loading this scene, and it keeps its value
	/// across loads.
	/// </summary>
	public static string nextSceneName="GameScene";
	int counter=10; // wait for a while before loading a scene

	public override void Start()
	{
		Debug.Log (string.Concat("LoadingScreenController nextSceneName=", nextSceneName));
		GenericDialogController.isDialogVisible=false;
		
		// Make sure the screen is mapped correctly for the screen fill
		Util.FitAspectRatio(14, 10, Camera.main);
	}

	public override void Update()
	{
		// Counting down from 10, collections run on the 4th to 10th updates (counter 6 to 0), and
		// the next scene loads on the 10th.
		counter--;
		if(counter<7) // give it 3 frames of grace period before loading the scene so it'll have more chance for GC
		{
		System.GC.Collect();
		}
		if(counter==0)
		{
			Application.LoadLevel(nextSceneName);
		}
	}
}
