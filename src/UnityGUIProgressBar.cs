/*
 * Maps the slider value onto a UI Image's fill between minFillAmount and maxFillAmount. UpdateBar
 * sets that fill directly or tweens it over 0.25 seconds, with OnAnimationUpdated writing each
 * step to the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityGUIProgressBar : SliderBar 
{
	
	public float minFillAmount = 0f;
	public float maxFillAmount = 1f;
	public float previousValue = -9999;
	public bool shouldUseTween = true;
	
	public void Tween()
	{
		Image theImage;
		theImage = this.GetComponent<Image>();
		float totalFillDistance = maxFillAmount - minFillAmount;
        
		float scaledCurrentLevelAmount = GetNormalizedValue() * totalFillDistance;
		
		Debug.Log("UnityGUIProgressBar scaledCurrentLevelAmount=" + scaledCurrentLevelAmount);
		
		// Stopping first keeps an older tween from fighting the new one over fillAmount.
		iTween.Stop(this.gameObject);

		// Starts from the current fill, or from minFillAmount if the fill is at or below it.
		iTween.ValueTo (this.gameObject, iTween.Hash (
			"from", theImage.fillAmount > minFillAmount ? theImage.fillAmount : minFillAmount, 
			"to", minFillAmount + scaledCurrentLevelAmount, 
			"time", 0.25f,
			"onupdatetarget", this.gameObject,
			"onupdate", "OnAnimationUpdated",
			"oncomplete", "onAnimationCompleteCallBack"
			));
	}
    
	void OnAnimationUpdated(float amount)
	{
		Image theImage;
		theImage = this.GetComponent<Image>();
        
		theImage.fillAmount = amount;
	}
	
	void onAnimationCompleteCallBack()
	{
	}

	public override void UpdateBar()
	{
		if(previousValue != value)
		{

			previousValue = value;

		}

		
		if(shouldUseTween)
		{
			Tween();
		}
		else
		{
			
			Image theImage;
			theImage = this.GetComponent<Image>();
			
			float totalFillDistance = maxFillAmount - minFillAmount;
			float scaledCurrentLevelAmount = GetNormalizedValue() * totalFillDistance;
			// For example, a range of 0.2 to 0.8 with a normalized value of 0.5 gives 0.2 + 0.3 =
			// 0.5.
			theImage.fillAmount = minFillAmount + scaledCurrentLevelAmount;
		}
	}

}
