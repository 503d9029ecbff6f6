/*
 * A SliderBar whose empty Update ignores mouse dragging, so it changes only through SetValue.
 */
using UnityEngine;

public class ProgressBar : SliderBar 
{
    #region public member functions
	public override void Update() 
    {

    }
	#endregion
}
