using UnityEngine;
using UnityEngine.UI;

public class LoadingLevelSelectorScreenController : ScreenController
{
	/// <summary>
	/// The scene load is requested on the fourth Update.
	/// </summary>
	private int counter = 4;

	public override void Start()
	{
		Debug.Log("LoadingLevelSelectorScreenController");
		base.Start();
	}

	//wait a few frames before loading the level selection scene
	public override void Update()
	{
		counter--;
		// After reaching zero the counter keeps falling, so the load is requested only once.
		if (counter == 0)
		{
			Application.LoadLevel("LevelSelectScene");
		}
	}
}
