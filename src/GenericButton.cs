/*
 * Turns mouse presses on a collider into button clicks, with a highlight child, a pressed-look
 * child and an optional disabled-look child. OnMouseDown records where and when the press began,
 * OnMouseDrag tracks the farthest drag, and OnMouseUp schedules InvokeClickHandler, which runs
 * IsValidClick on those recorded values before telling the IButtonHandler. When mContainerPlane is
 * set, presses, drags and releases go to that plane, and the handler is not told of touch clicks.
 * Keyboard input and directional tabbing reach the same handler through HandleKeyDownFromNonTouch
 * and the HandleTabbing methods. Awake looks up the child transforms, and Start fills the label
 * and finds a handler when none was assigned.
 */
using UnityEngine;

public class GenericButton : MonoBehaviour {
    public IButtonHandler   mButtonHandler;
    public string           mLabel;
    /// <summary>
    /// A distant point that SetVisible moves the button to when hidden, so the object stays active
    /// instead of being deactivated.
    /// </summary>
    public static Vector3   INVISIBLE_POSITION = new Vector3(0,20000,20000);
    public Vector3          mClickWorldPosition;
    public Vector2          mClickScreenPosition;

    /// <summary>
    /// Built once in Start with its normal along world Z through the button's position at that
    /// moment; GetHitPoint projects the mouse onto it to get world positions.
    /// </summary>
    private Plane   mHitPlane;
    public bool     mIsClicked = false;
    public PassThroughPlane mContainerPlane;

    public float    mMouseDownTime;
    /// <summary>
    /// Largest world distance from the press point seen while dragging, reset on each press and
    /// read by IsValidClick.
    /// </summary>
    public float    mDragMaxDistance;

    public Transform highlighter;
    public Transform downStateLayer;

    public GenericButton    [] tabbingLeft;
    public GenericButton    [] tabbingRight;
    public GenericButton    [] tabbingUp;
    public GenericButton    [] tabbingDown;

    public bool             isMouseDown = false;
    private bool            isEnabled = true;

    public Vector3          visiblePosition;

    // Use this for initialization
    public virtual void Start () {
        mHitPlane = new Plane(Vector3.forward, transform.position);

        if (transform.Find("Text") != null  && transform.Find("Text").GetComponent<TextMesh>() != null)
        {
            transform.Find("Text").GetComponent<TextMesh>().text = mLabel;
        }
        // Falls back to the handler component on the object named ScreenController, only when no
        // handler was assigned beforehand.
        if (mButtonHandler == null  && GameObject.Find("ScreenController") != null)
        {
            mButtonHandler = GameObject.Find("ScreenController").GetComponent<IButtonHandler>(); 
        }
    }

    virtual public void Awake()
    {
        highlighter     = transform.Find("Highlighter");
        downStateLayer  = transform.Find("DownState");
        // Both overlay children start hidden, whatever their state in the scene.
        Unhighlight();

        HideDownState();
    }

    virtual public void Highlight()
    {
        if (highlighter != null)
        {
            highlighter.gameObject.SetActive(true);
        }
    }

    virtual public void Unhighlight()
    {
        if (highlighter != null)
        {
            highlighter.gameObject.SetActive(false);
        }
    }

    public void SetText(string text)
    {
        mLabel = text;
        if (transform.Find("Text") != null)
        {
            transform.Find("Text").GetComponent<TextMesh>().text = text;
        }
    }

    protected Vector3 GetHitPoint()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        float dist;
        if (mHitPlane.Raycast(ray, out dist))
            return ray.GetPoint(dist);
        // A ray parallel to the plane or pointing away from it misses, and the origin is returned,
        // so distances are then measured from the world origin.
        return Vector3.zero;
    }

    protected Vector3 GetScreenHitPoint()
    {
        return Input.mousePosition;
    }

    virtual public void OnDestroy()
    {
        mContainerPlane = null;
    }

    public void    ShowDownState()
    {
        if (downStateLayer)
        {
            downStateLayer.gameObject.SetActive(true);
        }
    }

    public void    HideDownState()
    {
        if (downStateLayer)
        {
            downStateLayer.gameObject.SetActive(false);
        }
    }

    virtual public void OnMouseDown()
    {
        Debug.Log("GenericButton OnMouseDown isMouseDown=" + isMouseDown);
        // A second press before release or exit is ignored, which keeps the first press's position
        // and time.
        if (isMouseDown)
        {
            return;
        }

        mIsClicked = false;
        isMouseDown = true;
        mClickWorldPosition = GetHitPoint();
        mClickScreenPosition = GetScreenHitPoint();
        mDragMaxDistance = 0.0f;
        mMouseDownTime = Time.time;
        
        // Inside a container plane the plane gets the press, and the pressed look is not shown.
        if (mContainerPlane)
        {
            mContainerPlane.MouseDownFromButton();
            return;
        }

        
        ShowDownState();
    }

    virtual public void InvokeClickHandler()
    {
        isMouseDown = false;
        
        Util.SetTouchDetected(true);
        
        mIsClicked = IsValidClick();
        
        // Buttons inside a container plane never report clicks to the handler from here, and a
        // release that is not a valid click reports nothing.
        if (mButtonHandler != null && !mContainerPlane && mIsClicked) {
            mButtonHandler.HandleButtonClick(this);
        }
        
        Invoke("HideDownState", 0.1f);
    }

    virtual public void OnMouseDrag()
    {
        Vector3 dragPosition = GetHitPoint();

        float distance = Vector3.Distance(dragPosition, mClickWorldPosition);

        if (mDragMaxDistance < Mathf.Abs(distance))
        {
            mDragMaxDistance = Mathf.Abs(distance);
        }

        if (mContainerPlane)
        {
            mContainerPlane.MouseDragFromButton();
        }

    }

    virtual public bool IsValidClick()
    {
        Vector2 oldMousePos     = mClickScreenPosition;
        Vector3 mousePos        = GetHitPoint();
        float distance          = Vector3.Distance(mousePos, mClickWorldPosition);

        float dt                = Time.time - mMouseDownTime;

        // Fast tap: for example, a release 0.3 units from the press point after 0.4 s, with a drag
        // maximum under 50, passes here.
        if (distance < 0.5f  &&  dt < 0.5f && mDragMaxDistance < 50.0f)
        {
            return true;
        }
        Vector2 releaseScreenPosition = GetScreenHitPoint();
        float screenDistance = Vector2.Distance(releaseScreenPosition, oldMousePos);
        // Otherwise a release within 20 screen pixels of the press point and within 3 s still
        // counts; for example, 15 px after 2 s.
        if (screenDistance < 20f && dt < 3.0f)
        {    
            return true;
        }
        
        
        return false;
    }

    public void    Enable(bool shouldEnable)
    {
        // Only sets the flag read by IsEnabled and toggles the DisabledState overlay when that
        // child exists.
        isEnabled  = shouldEnable;
        Transform disabledState = transform.Find("DisabledState");

        if (disabledState)
        {
            disabledState.gameObject.SetActive(!isEnabled);
        }
    }

    public bool    IsEnabled()
    {
        return isEnabled;
    }

    virtual public void SetVisible(bool bVisible)
    {
        if (bVisible)
        {
            // visiblePosition is the zero vector until it is assigned.
            transform.position = visiblePosition;
        }
        else
        {
            transform.position = INVISIBLE_POSITION;
        }
    }

    virtual public void SetActive(bool bActive)
    {
        gameObject.SetActive(bActive);
    }

    // Update is called once per frame
    virtual public void Update () {
    }

    virtual public void HandleKeyDownFromNonTouch()
    {
        // Keyboard activation skips IsValidClick and calls the handler even inside a container
        // plane, unlike a touch release.
        if (mContainerPlane)
        {
            mContainerPlane.MouseUpFromButton();
        }

        if (mButtonHandler != null)
        {
            mButtonHandler.HandleButtonClick(this);
        }
    }


    virtual public bool HandleTabbingLeft()
    {
        // Returns false when no handler is set, so the caller sees the move as not handled.
        if (mButtonHandler != null)
        {
            return mButtonHandler.HandleTabbingLeft(this);
        }
        return false;
    }

    virtual public bool HandleTabbingRight()
    {
        if (mButtonHandler != null)
        {
            return mButtonHandler.HandleTabbingRight(this);
        }
        return false;
    }

    virtual public bool HandleTabbingUp()
    {
        if (mButtonHandler != null)
        {
            return mButtonHandler.HandleTabbingUp(this);
        }
        return false;
    }

    virtual public bool HandleTabbingDown()
    {
        if (mButtonHandler != null)
        {
            return mButtonHandler.HandleTabbingDown(this);
        }
        return false;
    }

    virtual public void OnMouseUp()
    {
        isMouseDown = false;

        if (Time.timeScale == 0f)
        {
            InvokeClickHandler();
        }
        else
        {
            // Cancelling first drops any pending call, so each release leads to one handler call;
            // the 0.01 s delay runs it on a later frame.
            CancelInvoke("InvokeClickHandler");
            Invoke("InvokeClickHandler", 0.01f);
        }
        
        // Both paths release the container plane and hide the down state here; while paused the
        // delayed hide could not fire.
        if (mContainerPlane)
        {
            mContainerPlane.MouseUpFromButton();
        }

        HideDownState();
    }
    
    virtual public void OnMouseExit()
    {
        // Ending the press here lets the next OnMouseDown through; a handler call already
        // scheduled by OnMouseUp still runs.
        isMouseDown = false;
        HideDownState();
    }
}
