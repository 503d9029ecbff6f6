/*
 * Projects the mouse cursor onto a plane facing world forward through the object's position, and
 * routes button-originated mouse events to its own overridable mouse handlers. Awake picks the
 * camera and Start builds the plane, so GetHitPoint gives a real point only after both have run.
 */
using UnityEngine;

/// <summary>
/// Class for PassThroughPlane.
/// </summary>
public class PassThroughPlane : IButtonHandler 
{

    #region private member data
    private Plane planeHit;
    #endregion

    #region public member data
    public Camera customCamera;
    #endregion

    #region public member functions    
 	public virtual void Awake()
	{
		if(!customCamera)
		{
			customCamera=Camera.main.GetComponent<Camera>();
		}
	}

    public virtual bool ShouldAcceptButtonDown()
    {
        return true;
    }

	// Use this for initialization
	public virtual void Start () 
    {
        // The plane is fixed at the object's z at Start time; later moves of the object do not
        // shift it.
        planeHit = new Plane(Vector3.forward, transform.position);
	}

    public virtual Vector3 GetHitPoint()
    {
        Ray ray = customCamera.ScreenPointToRay(Input.mousePosition);
        float distance;
        if (planeHit.Raycast(ray, out distance))
        {
            return ray.GetPoint(distance);
        }
        // Reached when Raycast fails, that is when the ray is parallel to the plane or meets it
        // behind the camera.
        return Vector3.zero;
    }

    public virtual void OnMouseDown()
    {
    }

    public virtual void OnMouseDrag()
    {
    }

    public virtual void OnMouseUp()
    {
    }    
    #endregion


    #region implements IButtonHandler
    public virtual void MouseUpFromButton()
    {
        OnMouseUp();
    }

    public virtual void MouseDownFromButton()
    {
        OnMouseDown();
    }

    public virtual void MouseDragFromButton()
    {
        OnMouseDrag();
    }
    #endregion
}
