/*
 * Shows a value against defaultValue as a sprite bar whose width and colour follow the ratio, plus
 * an optional percentage label. Awake caches the Bar child and its starting scale; SetValue
 * updates the label and then calls UpdateBar.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

    public float defaultValue = 100.0f;

    SpriteRenderer  bar;
    public Vector3  scalingFactor;


    /// <summary>
    /// A large negative start, so a first SetValue with any non-negative value counts as a change
    /// and writes the label.
    /// </summary>
    public float value = -9.999899e+08f;
  public Color  startColor = Color.green;
  public Color    midColor = Color.yellow;
  public Color    endColor = Color.red;
  

    public EasyFontTextMesh textETM;

    // Use this for initialization
	public virtual void Start () {
        textETM = GetComponentInChildren<EasyFontTextMesh>();
	}
	
    public float GetDefaultValue()
    {
        return defaultValue;
    }

    public virtual void Update()
    {
    }
    public virtual void Awake()
    {
        if (transform.Find("Bar"))
        {
            bar = transform.Find("Bar").GetComponent<SpriteRenderer>();
            scalingFactor = bar.transform.localScale;
        }
        else
        {
            scalingFactor = Vector3.one;
        }
    }

    public virtual void SetValue(int value)
    {
        if (this.value != value)
        {
            this.value = value;        
            if (textETM)
            {
                // The label uses the value before UpdateBar clamps it, so -10 of 100 shows -10%.
                textETM.Text = (GetPercentValue()).ToString() + "%";
            }
        }
        UpdateBar();
    }

    public int GetPercentValue()
    {
        // Rounds to the nearest whole number: 2 of 3 gives 67.
        return Mathf.RoundToInt((value/defaultValue) * 100);
    }    
    
    public virtual void SetDefaultValue(int value)
    {
        this.defaultValue = value;
    }

    public virtual void UpdateBar()
    {
        if (value < 0)
        {
            value = 0;
        }
        if (defaultValue > 0 && bar != null)
        {
            if (value > defaultValue / 2)
            {    
                // With defaultValue 100, value 75 gives t = 0.5, halfway from yellow to green, and
                // 25 gives t = 0.5, halfway from yellow to red; Color.Lerp clamps t above 1.
                bar.material.color = Color.Lerp(midColor, startColor, (value - (defaultValue / 2)) / (defaultValue/2));
            }
            else
            {
                bar.material.color = Color.Lerp(midColor, endColor, ((defaultValue / 2)- value ) / (defaultValue/2));
            }
            // Width scales with the ratio from the scale cached in Awake; y and z are set to 1
            // rather than their original values.
            bar.transform.localScale = new Vector3(scalingFactor.x * value / defaultValue, 1, 1);
        }
    }
}
