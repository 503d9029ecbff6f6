/*
 * Deactivates the board on Start; Show reactivates it and tweens it to the origin over 0.1
 * seconds, ignoring time scale, while AdjustPositions only records the screen size.
 */
using UnityEngine;

public class LoadingBoardController : ScreenController {
	
	public override void Start()
	{
		Hide();
	}
	
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void  AdjustPositions ()
	{
		lastScreenWidth=Screen.width;
		lastScreenHeight=Screen.height;
	}
	
	public override void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public override void Show()
	{
		gameObject.SetActive(true);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, gameObject.transform.position.z), "ignoretimescale", true, "time", 0.1f, "oncomplete", "onTweenCompleteCallBack", "easetype", iTween.EaseType.easeInOutBack, "delay" , 0.0f));
	}
	
}
