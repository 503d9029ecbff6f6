using UnityEngine;

/// <summary>
/// Invisible screen-space button: while enabled, a press inside position (GUI coordinates, y down
/// from the top of the screen) raises OnMouseDownDelegate.
/// </summary>
public class GGUIButton : MonoBehaviour
{
  public delegate void GGUIButtonEvent();
  public GGUIButtonEvent OnMouseDownDelegate;

  public Rect position;

  void Update()
  {
    // Unity runs Update only while the component is enabled, which is how enabled gates the button.
    if (!Input.GetMouseButtonDown(0))
    {
      return;
    }
    Vector3 mousePosition = Input.mousePosition;
    if (position.Contains(new Vector2(mousePosition.x, Screen.height - mousePosition.y)))
    {
      Debug.Log("GGUIButton::Update " + name + " pressed");
      if (OnMouseDownDelegate != null)
      {
        OnMouseDownDelegate();
      }
    }
  }
}
