using UnityEngine;

/// <summary>
/// Vertically scrolled plane, the up-and-down sibling of SwipingPlane. Its laid-out position is the
/// top of the scroll; a drag moves it on y only, and a release past either end eases it back.
/// </summary>
public class ScrollingPlane : PassThroughPlane
{
  // Scroll position to return to, e.g. the one saved when the board was last hidden.
  public float lastYPos;
  // The position the owning board lays the plane out at: the top of the scroll range.
  public Vector3 v3TopPos;
  Vector3 v3LastPos;

  /// <summary>
  /// Called by the board after it has placed the plane: that place becomes the top, and lastYPos is
  /// restored within the scroll range.
  /// </summary>
  public virtual void AdjustPositions()
  {
    iTween.Stop(gameObject);
    v3TopPos = transform.position;
    float y = Mathf.Clamp(lastYPos, v3TopPos.y, GetBottomScrollY());
    transform.position = new Vector3(v3TopPos.x, y, v3TopPos.z);
    lastYPos = y;
  }

  public virtual void ScrollToTop()
  {
    Debug.Log("ScrollingPlane::ScrollToTop");
    iTween.Stop(gameObject);
    transform.position = v3TopPos;
    lastYPos = v3TopPos.y;
  }

  /// <summary>
  /// Highest y the plane may reach: it can rise until its collider's lower edge meets the screen's
  /// lower edge, and not at all when it fits on the screen.
  /// </summary>
  float GetBottomScrollY()
  {
    BoxCollider boxCollider = GetComponent<BoxCollider>();
    if (!boxCollider || !customCamera)
    {
      return v3TopPos.y;
    }
    float viewHeight = customCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y - customCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
    return v3TopPos.y + Mathf.Max(0, boxCollider.bounds.size.y - viewHeight);
  }

  public override void OnMouseDown()
  {
    if (GenericDialogController.isDialogVisible)
    {
      return;
    }
    Debug.Log("ScrollingPlane::OnMouseDown");
    // Stop any running ease-back so it doesn't fight the drag.
    iTween.Stop(gameObject);
    v3LastPos = GetHitPoint();
  }

  public override void OnMouseDrag()
  {
    if (GenericDialogController.isDialogVisible)
    {
      return;
    }
    Vector3 v3TempPos = GetHitPoint();
    transform.position = new Vector3(transform.position.x, transform.position.y + (v3TempPos.y - v3LastPos.y), transform.position.z);
    v3LastPos = v3TempPos;
  }

  public override void OnMouseUp()
  {
    Debug.Log("ScrollingPlane::OnMouseUp");
    float y = Mathf.Clamp(transform.position.y, v3TopPos.y, GetBottomScrollY());
    lastYPos = y;
    if (y != transform.position.y)
    {
      iTween.MoveTo(gameObject, iTween.Hash("y", y, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack));
    }
  }
}
