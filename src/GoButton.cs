/*
 * Rubber button that deactivates its own GameObject when DoneZoomOut runs.
 */
using UnityEngine.UI;

public class GoButton : RubberButton
{
    public override void Start()
    {
        base.Start();
    }

    public override void DoneZoomOut()
    {
        gameObject.SetActive(false);
    }
}
