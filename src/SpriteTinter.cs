/*
 * Tweens a sprite's color toward a target tint with iTween, mirroring each step in
 * currentColorTint; a target with zero alpha is treated as no tint and skipped.
 */
using System.Collections;
using UnityEngine;

public class SpriteTinter : MonoBehaviour
{
	public Color targetColorTint;
	public Color currentColorTint;
	public float tweenDuration;
	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();

		if (targetColorTint.a != 0f)
		{
			Tint();
		}
	}

	/// <summary>
	/// Stores the new target even when its alpha is zero, but only starts a tween otherwise.
	/// </summary>
	public void Retint( Color targetColor )
	{
		targetColorTint = targetColor;

		if (targetColorTint.a != 0f)
		{
			Tint();
		}
	}

	public void Tint()
	{
		Hashtable args = new Hashtable();
		args.Add("from", spriteRenderer.color);
		args.Add("to", targetColorTint);
		args.Add("time", tweenDuration);
		args.Add("onupdate", "OnColorUpdated");
		iTween.ValueTo(gameObject, args);
	}

	void OnColorUpdated(Color color)
	{
		currentColorTint = color;
		spriteRenderer.color = color;
	}
}
