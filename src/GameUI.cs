/*
 * Lays out a heads-up bar and its buttons in the GUI camera's world space, and slides that bar in
 * and out with iTween. Awake caches the camera and the optional buttons by scene name.
 * AdjustPosition then converts screen corners to world points and places each element relative to
 * the options button's collider, with separate arrangements for portrait and landscape. Update
 * reruns that layout whenever the screen size differs from the size stored at the end of the last
 * layout. ShowBar and HideBar both rerun the layout, flip isVisible, and tween the object named
 * Bar to positions that AdjustPosition computes.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
    public GameObject topBar;
    public Vector3 centerTopPosition;
    public Camera cameraObject;
    public Transform backgroundObject;
    public Vector3 barVisiblePosition;
    public Vector3 barHiddenPosition;
    public Transform[] topUI;
    public Transform[] bottomUI;
    public Transform optionsButton;
    /// <summary>
    /// ShowBar activates showMovableButton when this is true and hideMovableButton when it is
    /// false; HideBar deactivates both whatever its value.
    /// </summary>
    public bool isShowMovableButtonActive = true; //flag ... check this flag to move or not to move the movable objects

    /// <summary>
    /// Whether the bar is meant to be shown; AdjustPosition ends by calling ShowBar when this is
    /// true, so a relayout keeps the bar at its visible position.
    /// </summary>
    public bool isVisible = false;
    public Transform zoomInButton;
    public Transform zoomOutButton;
    public Transform showMovableButton;
    public Transform hideMovableButton;
    public Transform undoButton;
    /// <summary>
    /// Screen size recorded at the end of AdjustPosition; Update relays out only when the live size
    /// differs from these.
    /// </summary>
    public int lastScreenWidth;
    public int lastScreenHeight;

    // Update is called once per frame
    public virtual void Update()
    {
        //check for screen size changes
        if (lastScreenWidth != Screen.width || lastScreenHeight != Screen.height)
        { //there has been a change in width or height
            // AdjustPosition stores the new size, so this fires once per change rather than every
            // frame.
            AdjustPosition();
        }
    }

    public virtual void Awake()
    {
        // A GameObject named GUICamera with a Camera must exist.
        cameraObject = GameObject.Find("GUICamera").GetComponent<Camera>();
        // Each button lookup runs only if the button is present, but AdjustPosition uses
        // optionsButton, both movable buttons, undoButton and both zoom buttons without checks.
        // Any of these not found here must already be assigned in the inspector.
        if (GameObject.Find("OptionsButton"))
        {
            optionsButton = GameObject.Find("OptionsButton").transform;
        }

        if (GameObject.Find("ZoomInButton"))
        {
            zoomInButton = GameObject.Find("ZoomInButton").transform;
        }

        if (GameObject.Find("ZoomOutButton"))
        {
            zoomOutButton = GameObject.Find("ZoomOutButton").transform;
        }

        if (GameObject.Find("HideMovableButton"))
        {
            hideMovableButton = GameObject.Find("HideMovableButton").transform;
        }


        if (GameObject.Find("ShowMovableButton"))
        {
            showMovableButton = GameObject.Find("ShowMovableButton").transform;
        }

        if (GameObject.Find("UndoButton"))
        {
            undoButton = GameObject.Find("UndoButton").transform;
        }


        // The layout runs here and again in Start.
        AdjustPosition();
    }

    /// <summary>
    /// Positions every HUD element from the current screen size. All offsets are measured from the
    /// options button's BoxCollider size, so resizing that collider moves the whole layout.
    /// </summary>
    public virtual void AdjustPosition()
    {
        BoxCollider optionsButtonOriginalCollider = optionsButton.GetComponent<BoxCollider>();

        // Example: a 2 by 2 collider gives sideRightMargin 0.5 and offsetY -1, so selectorYOffset
        // below is -1 * 1.5 * 0.75 = -1.125. On a TV both are replaced by 1.5, giving 1.6875.
        float sideRightMargin = (optionsButtonOriginalCollider.size.x / 4);

        float offsetY = -optionsButtonOriginalCollider.size.y / 2;


        if (Util.isTV())
        {
            sideRightMargin = 1.5f;
            offsetY = 1.5f;

        }

        Camera cam = cameraObject;
        Util.FitAspectRatio(14, 10, cam);

        // The world point at the top middle of the screen is kept as a field, because the bar
        // positions computed at the end derive from its y.
        centerTopPosition = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 0));

        float topOffset = cam.ScreenToWorldPoint(new Vector3(0, Screen.height)).y;
        topOffset = topOffset / 2;

        Vector3 leftTopPosition = cam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));

        Vector3 rightTopPosition = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        Vector3 rightBottomPosition = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));

        float scrWidth = Screen.width;
        float scrHeight = Screen.height;

        float selectorYOffset = offsetY * 1.5f * 0.75f;
        float cameraZOffset = cam.transform.position.z + 1;

        // The options button sits against the right edge: with the example collider and a right
        // edge at x = 10, x = 10 - 1 - 0.5 = 8.5.
        optionsButton.localPosition = new Vector3(rightTopPosition.x - optionsButtonOriginalCollider.size.x / 2 - sideRightMargin, selectorYOffset, 0);



        // A scene object named Bar must exist. It is the container that ShowBar and HideBar tween,
        // so buttons parented under it slide with the bar.
        Transform barContainerTransform = GameObject.Find("Bar").transform;

        Transform tmpTransform = hideMovableButton;
        hideMovableButton.transform.parent = barContainerTransform;
        BoxCollider tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
        // The hide and show buttons share the same slot directly left of the options button;
        // ShowBar keeps only one of them active.
        tmpTransform.localPosition = new Vector3(optionsButton.localPosition.x - optionsButtonOriginalCollider.size.x / 2 - tmpButtonCollider.size.x / 2, selectorYOffset, 0);


        tmpTransform = showMovableButton;
        showMovableButton.transform.parent = barContainerTransform;
        tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
        tmpTransform.localPosition = new Vector3(optionsButton.localPosition.x - optionsButtonOriginalCollider.size.x / 2 - tmpButtonCollider.size.x / 2, selectorYOffset, 0);



        tmpTransform = undoButton;
        tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
        // Undo sits one further options-button width to the left, leaving room for the movable
        // toggle: with the example, x = 8.5 - 3 - half the undo width.
        tmpTransform.localPosition = new Vector3(optionsButton.localPosition.x - optionsButtonOriginalCollider.size.x / 2 * 3 - tmpButtonCollider.size.x / 2, selectorYOffset, 0);


        // In strict portrait, undo moves into the slot the toggle used. Both toggles are
        // reparented from Bar to this object and placed at the bottom-left corner, so they no
        // longer move with the bar. A square screen skips this block but takes the portrait branch
        // further down.
        if (scrWidth < scrHeight)
        {
            undoButton.localPosition = new Vector3(optionsButton.localPosition.x - optionsButtonOriginalCollider.size.x / 2 - optionsButtonOriginalCollider.size.x / 2, selectorYOffset, 0);
            showMovableButton.transform.parent = this.transform;
            showMovableButton.localPosition = new Vector3(leftTopPosition.x + optionsButtonOriginalCollider.size.x / 2 + sideRightMargin, rightBottomPosition.y + optionsButtonOriginalCollider.size.y / 2, 0);

            //position hideMovableButton
            hideMovableButton.transform.parent = this.transform;
            hideMovableButton.localPosition = new Vector3(leftTopPosition.x + optionsButtonOriginalCollider.size.x / 2 + sideRightMargin, rightBottomPosition.y + optionsButtonOriginalCollider.size.y / 2, 0);
        }

        tmpTransform = zoomInButton;
        tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
        // The zoom buttons are parked 100 units below the row and deactivated on every layout, so
        // any code that shows them is undone by the next AdjustPosition.
        tmpTransform.localPosition = new Vector3(optionsButton.localPosition.x - optionsButtonOriginalCollider.size.x / 2 * 3 - tmpButtonCollider.size.x / 2, selectorYOffset - 100, 0);

        tmpTransform.gameObject.SetActive(false);


        tmpTransform = zoomOutButton;
        tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
        tmpTransform.localPosition = new Vector3(optionsButton.localPosition.x - optionsButtonOriginalCollider.size.x / 2 * 3 - tmpButtonCollider.size.x / 2, selectorYOffset - 100, 0);

        tmpTransform.gameObject.SetActive(false);


        // Landscape keeps SphereStat on the top row with the Timer just to its right. Portrait and
        // square screens drop SphereStat 200 units and give the left end of the top row to the
        // Timer. LevelText and SphereStat must exist; Timer is optional, and GameObject.Find
        // returns only active objects.
        if (scrWidth > scrHeight)
        {
            //setup the level text			
            tmpTransform = GameObject.Find("LevelText").transform;
            tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
            // LevelText is placed from the options button's world position, not its local one, 200
            // units below the row. Its collider is disabled so it no longer takes part in mouse
            // events or raycasts.
            tmpTransform.localPosition = new Vector3(optionsButton.position.x - optionsButtonOriginalCollider.size.x / 2 * 5 - tmpButtonCollider.size.x / 2, selectorYOffset - 200, 0);
            tmpButtonCollider.enabled = false;

            //setup the sphere stat		
            tmpTransform = GameObject.Find("SphereStat").transform;
            tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
            tmpTransform.localPosition = new Vector3(leftTopPosition.x + tmpButtonCollider.size.x / 2 + sideRightMargin, selectorYOffset, 0);
            tmpButtonCollider.enabled = false;

            //setup the time
            if (GameObject.Find("Timer"))
            {
                Transform timerTransform = GameObject.Find("Timer").transform;
                BoxCollider timerCollider = timerTransform.GetComponent<BoxCollider>();
                // Timer x is SphereStat x plus both half widths, so the two colliders meet edge to
                // edge.
                timerTransform.localPosition = new Vector3
                    (
                        (tmpTransform.transform.localPosition.x + tmpButtonCollider.size.x / 2 + timerCollider.size.x / 2),
                        selectorYOffset, 0);
                timerCollider.enabled = false;
            }
        }
        else
        {
            //setup the level text			
            tmpTransform = GameObject.Find("LevelText").transform;
            tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
            tmpTransform.localPosition = new Vector3(optionsButton.position.x - optionsButtonOriginalCollider.size.x / 2 * 5 - tmpButtonCollider.size.x / 2, selectorYOffset - 200, 0);
            tmpButtonCollider.enabled = false;

            //setup the sphere stat		
            tmpTransform = GameObject.Find("SphereStat").transform;
            tmpButtonCollider = tmpTransform.GetComponent<BoxCollider>();
            tmpTransform.localPosition = new Vector3(leftTopPosition.x + tmpButtonCollider.size.x / 2 + sideRightMargin, selectorYOffset - 200, 0);
            tmpButtonCollider.enabled = false;

            //setup the time
            if (GameObject.Find("Timer"))
            {
                Transform timerTransform = GameObject.Find("Timer").transform;
                BoxCollider timerCollider = timerTransform.GetComponent<BoxCollider>();
                timerTransform.localPosition = new Vector3
                    (leftTopPosition.x + timerCollider.size.x / 2, selectorYOffset, 0);
                timerCollider.enabled = false;
            }
        }


        // Recording the size here stops Update from repeating the layout until the screen changes
        // again.
        lastScreenWidth = Screen.width;
        lastScreenHeight = Screen.height;

        GameObject helpPopupObject = GameObject.Find("HelpPopup");

        if (helpPopupObject)
        {
            BoxCollider helpPopupCollider = helpPopupObject.GetComponent<BoxCollider>();
            // HelpPopup is optional. Its collider's left edge is aligned to the screen's left
            // edge, with the half width scaled by localScale.x, while its y and z stay unchanged.
            helpPopupObject.transform.position = new Vector3(leftTopPosition.x + helpPopupCollider.size.x / 2 * helpPopupCollider.transform.localScale.x, helpPopupObject.transform.position.y, helpPopupObject.transform.position.z);
            helpPopupCollider.enabled = false;
        }


        BoxCollider barBoxCollider = barContainerTransform.GetComponent<BoxCollider>();

        // Bar must carry a BoxCollider; it is disabled on every layout.
        barBoxCollider.enabled = false;


        offsetY = 0;

        Debug.Log("offsetY=" + offsetY);

        // Example: a centerTopPosition.y of 5 and a collider height of 2 put the visible bar at y
        // = 5 - 1.6 = 3.4 and the hidden bar at 3.4 + 5 + 4 = 12.4. Its z is the camera's z plus
        // one.
        offsetY = -optionsButtonOriginalCollider.size.y * 0.8f;
        barVisiblePosition = new Vector3(barContainerTransform.transform.position.x, centerTopPosition.y + offsetY, cameraZOffset);
        barHiddenPosition = barVisiblePosition + new Vector3 (0, centerTopPosition.y + optionsButtonOriginalCollider.size.y * 2, 0);

        // This retargets a visible bar to the new visible position; ShowBar skips its own
        // AdjustPosition because isVisible is already true.
        if (isVisible)
        {
            ShowBar();
        }
    }

    /// <summary>
    /// Returns the screen-space y of the options button's lower collider edge. It subtracts half
    /// the collider height from the button's world y, then projects that point through the GUI
    /// camera with x and z set to zero.
    /// </summary>
    public float GetTopPos()
    {
        BoxCollider optionsButtonOriginalCollider = optionsButton.GetComponent<BoxCollider>();
        return cameraObject.WorldToScreenPoint(new Vector3(0, optionsButton.transform.position.y - optionsButtonOriginalCollider.size.y / 2)).y;
    }



    /// <summary>
    /// These are named as the iTween oncomplete callbacks in ShowBar and HideBar, which invoke them
    /// by string on this GameObject, so their names must match those strings.
    /// </summary>
    public void onDoneShowing()
    {
    }
    public void onDoneHiding()
    {
    }

    public void PlayButtonClickSound()
    {
        // Plays the shared click clip through the SoundFxManager singleton.
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
    }



    /// <summary>
    /// HideBar runs both before and after Timer and TileStat are deactivated. Because Find returns
    /// only active objects, the second run's AdjustPosition skips the inactive Timer.
    /// </summary>
    public void HideAfterWin()
    {
        HideBar();
        GameObject timerObject = GameObject.Find("Timer");
        if (timerObject)
        {
            timerObject.SetActive(false);
        }

        GameObject tileStatObject = GameObject.Find("TileStat");
        if (tileStatObject)
        {
            tileStatObject.SetActive(false);
        }

        HideBar();
    }

    public virtual void ShowBar()
    {
        // AdjustPosition calls back here while the bar is visible, so it runs only from hidden.
        if (!isVisible) AdjustPosition();
        isVisible = true;
        // Exactly one movable toggle is active: the show button when isShowMovableButtonActive is
        // true, the hide button otherwise.
        hideMovableButton.gameObject.SetActive(!isShowMovableButtonActive);
        showMovableButton.gameObject.SetActive(isShowMovableButtonActive);

        Transform barContainerTransform = GameObject.Find("Bar").transform;
        // Stopping any running tween on Bar first keeps a pending show or hide from competing with
        // this one-second move.
        iTween.Stop (barContainerTransform.gameObject);
        iTween.MoveTo (barContainerTransform.gameObject, iTween.Hash (new object[]{ "position", barVisiblePosition, "time", 1f, "oncomplete", "onDoneShowing", "oncompletetarget", this.gameObject }));
    }

    public virtual void HideBar(bool shouldTween = true)
    {
        // This relayout can run while isVisible is still true, in which case it calls ShowBar and
        // starts a show tween. The iTween.Stop below cancels that tween before the hide tween
        // starts.
        AdjustPosition();
        hideMovableButton.gameObject.SetActive(false);
        showMovableButton.gameObject.SetActive(false);
        isVisible = false;
        Transform barContainerTransform = GameObject.Find("Bar").transform;

        iTween.Stop (barContainerTransform.gameObject);
        if (shouldTween)
        {
            iTween.MoveTo (barContainerTransform.gameObject, iTween.Hash (new object[]{ "position", barHiddenPosition, "time", 1f, "oncomplete", "onDoneHiding", "oncompletetarget", this.gameObject }));
        }
        else
        {
            // With shouldTween false, the bar snaps straight to the hidden position and no
            // oncomplete callback fires.
            barContainerTransform.position = new Vector3(barHiddenPosition.x, barHiddenPosition.y, barHiddenPosition.z);
        }

    }


    public virtual void Start()
    {
        AdjustPosition();
    }
}
