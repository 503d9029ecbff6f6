/*
 * Fades a sprite in to a chosen color with iTween, then after a pause fades it back to transparent
 * black; each step starts the next from its completion callback, and every frame's tweened color
 * is written to the sprite.
 */
using System.Collections;
using UnityEngine;

public class SpriteFaderScript : MonoBehaviour
{
	public Color targetColor = Color.cyan;
	public float tweenDuration = 3;
	public float delayInBetween = 3;

	public SpriteRenderer targetSpriteRenderer;
	// Use this for initialization
	void Awake ()
	{
		targetSpriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Start ()
	{
		
	}

	public void FadeOut()
	{
		targetSpriteRenderer.color = new Color(0, 0, 0, 0);
	}

	public void FadeInThenOut()
	{
		Hashtable args = new Hashtable();
		args.Add("from", targetSpriteRenderer.color);
		args.Add("to", targetColor);
		args.Add("time", tweenDuration);
		// iTween calls these handlers by name on the tweened object, so the strings must match the
		// method names below.
		args.Add("onupdate", "OnColorUpdated");
		args.Add("oncomplete", "OnFadeInBeforeOutCompleteCallBack");
		iTween.ValueTo(targetSpriteRenderer.gameObject, args);
	}

	public void OnFadeInBeforeOutCompleteCallBack()
	{
		Hashtable args = new Hashtable();
		// Starts from whatever color the fade-in reached.
		args.Add("from", targetSpriteRenderer.color);
		args.Add("to", new Color(0, 0, 0, 0));
		args.Add("delay", delayInBetween);
		args.Add("time", tweenDuration);
		args.Add("onupdate", "OnColorUpdated");
		args.Add("oncomplete", "OnFadeInOutCompleteCallBack");
		iTween.ValueTo(targetSpriteRenderer.gameObject, args);
	}

	public void OnFadeInOutCompleteCallBack()
	{

	}

	void OnColorUpdated(Color color)
	{
		targetSpriteRenderer.color = color;
	}
}
