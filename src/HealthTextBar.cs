/*
 * HealthBar variant whose label shows the raw value instead of a percentage, starting at "0".
 */
using UnityEngine;

public class HealthTextBar : HealthBar {

	// Use this for initialization
	public override void Start () 
    {
        base.Start();
        textETM = GetComponentInChildren<EasyFontTextMesh>();
        if (textETM)
        {
            textETM.Text = "0";
        }
	}
	
	// Update is called once per frame
	public override void Update ()
    {
        base.Update();
	}
    
    public override void Awake()
    {
        base.Awake();
    }

    public override void SetValue(int value)
    {
        base.SetValue(value);
        if (textETM)
        {
            // Overwrites the percentage label written by base.SetValue with the plain number.
            textETM.Text = value.ToString();
        }
    }

    public void SetValue(string value)
    {
        if (textETM)
        {
            // Changes only the label; the stored value and the bar stay as they are.
            textETM.Text = value;
        }
    }
}
