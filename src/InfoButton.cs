/*
 * Makes a button that, on zoom-in, shows its down state and highlighter, then reports the click to
 * its handler after 0.15 seconds, with zoom-out doing nothing.
 */
using UnityEngine;

public class InfoButton : RubberButton
{
	public override void Start()
	{
		base.Start();
	}


	public override void Awake()
	{
		base.Awake();
	}


	public override void ZoomIn()
	{
		ShowDownState();
		if (highlighter != null)
		{
			highlighter.gameObject.SetActive(true);
		}
		// Invoke calls DoneZoomOut by name after the delay, and DoneZoomOut only forwards the
		// click to mButtonHandler if one is set.
		Invoke("DoneZoomOut", 0.15f);
	}


	public override void ZoomOut()
	{
	}


	public override void OnMouseDown()
	{
		base.OnMouseDown();
		HideDownState();
	}


	public override void OnMouseUp()
	{
		base.OnMouseUp();
	}

	public override void DoneZoomOut()
	{
		if (mButtonHandler != null)
		{
			mButtonHandler.HandleButtonClick(this);
		}
	}

}
