/*
 * Turns a horizontal row of child pages into a swipeable pager that slides this plane so one page
 * is centred, driven by mouse drags, arrow keys, joystick axes and Previous/Next buttons. Drags
 * set the start and last points in OnMouseDown and OnMouseDrag, OnMouseUp flags the swipe, and
 * Update then snaps to a page through FocusToPageNumber and focusToGameObject. currentPageIndex is
 * the shared state: it indexes pageContainerArrayList, which Start sorts left to right. An iTween
 * move does the sliding, and its completion callback onDoneFocusing re-shows whichever navigation
 * buttons apply.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SwipingPlane:PassThroughPlane {
    float previousXAxisValue;
    float previousYAxisValue;
    GenericButton backButton;
    public bool isPageNavActive;
    public List<PageContainer> pageContainerArrayList = new List<PageContainer>();
    public int currentPageIndex;
    public float mousePosDiff;
    public GameObject currentTargetGameObject;
    Vector3 v3StartPos;
    Vector3 v3LastPos;
    Vector3 v3Delta;
    float fStartTime;
    Vector3 topLeftPosition;
    Vector3 topRightPosition;
    float screenWorldWidth;
    bool bTranslating;
    public GenericButton previousButton;
    public GenericButton nextButton;

    public override void Awake() {
        // The buttons are looked up by name only when they were not assigned beforehand, and are
        // left null if no such object exists.
        if(!previousButton && GameObject.Find("PreviousButton")) {
            previousButton = GameObject.Find("PreviousButton").GetComponent<GenericButton>();
        }
        if(!nextButton && GameObject.Find("NextButton")) {
            nextButton = GameObject.Find("NextButton").GetComponent<GenericButton>();
        }

    }
    // Use this for initialization
    public override void Start() {
        base.Start();
        PageContainer[] pageParentArray = GameObject.FindObjectsOfType<PageContainer>();
        pageContainerArrayList = new List<PageContainer>();
        for(int i = 0; i < pageParentArray.Length; i++) {
            // Only direct children of this plane count as pages, so containers nested deeper or
            // under other planes are ignored.
            if(pageParentArray[i].transform.parent.gameObject == gameObject) {
                pageContainerArrayList.Add(pageParentArray[i]);
            }
        }

        if(GameObject.Find("BackButton")) {
            backButton = GameObject.Find("BackButton").GetComponent<GenericButton>();
        }

        //Sort the list by x position
        pageContainerArrayList = pageContainerArrayList.OrderBy(page => page.transform.position.x).ToList();

        // Both points lie on the screen's bottom edge, and only their x difference is used below.
        topLeftPosition = customCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
        topRightPosition = customCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
        // The full screen width in world units, right edge minus left edge.
        screenWorldWidth = topRightPosition.x - topLeftPosition.x;

        for(int i = 0; i < pageContainerArrayList.Count; i++) {
            Transform highlighter = pageContainerArrayList[i].transform.Find("Highlighter");
            if(highlighter) {
                highlighter.gameObject.SetActive(false);
            }
        }

        // The pager opens on the first page, so only forward navigation is offered.
        if(nextButton) {
            nextButton.SetActive(true);
        }
        if(previousButton) {
            previousButton.SetActive(false);
        }

        Debug.Log("customCamera.pixelHeight=" + customCamera.pixelHeight + " Screen.height=" + Screen.height);
    }

    public override void OnMouseDown() {
        if(GenericDialogController.isDialogVisible) {
            return;
        }
        Debug.Log("SwipingPlane::OnMouseDown");
        bTranslating = false;
        v3StartPos = GetHitPoint();
        v3LastPos = v3StartPos;
        fStartTime = Time.time;
        // Halts any focus tween still running, so the drag starts from where the plane is now
        // rather than fighting the animation.
        iTween.Stop(gameObject);
    }
    public override void OnMouseDrag() {

        if(GenericDialogController.isDialogVisible) {
            return;
        }
        var v3TempPos = GetHitPoint();
        // y and z are pinned to the last point so the plane can only slide horizontally.
        v3TempPos.y = v3LastPos.y;
        v3TempPos.z = v3LastPos.z;
        //Only move if the movement in x axis is > 0.5
        if(Mathf.Abs(v3TempPos.x - v3StartPos.x) > 0.5) {
            transform.Translate(v3TempPos - v3LastPos);
        }
        v3LastPos = v3TempPos;
        // The nav buttons are hidden once the pointer strays more than 1 world unit from the press
        // point. onDoneFocusing brings them back after the next snap.
        if(Vector3.Distance(v3StartPos, v3TempPos) > 1) {
            if(nextButton) {
                nextButton.SetActive(false);
            }
            if(previousButton) {
                previousButton.SetActive(false);
            }
        }

    }

    //-------------------------------
    public override void OnMouseUp() {
        // While a dialog shows the press was ignored too, so the drag points would be an earlier
        // swipe's.
        if(GenericDialogController.isDialogVisible) {
            return;
        }
        Debug.Log("SwipingPlane::OnMouseUp");
        v3Delta = GetHitPoint();
        v3Delta.y = v3LastPos.y;
        v3Delta.z = v3LastPos.z;
        // Only the total drag from press to last point is kept. A negative x means the finger
        // moved left.
        v3Delta = v3LastPos - v3StartPos;
        mousePosDiff = v3Delta.x;
        if(Mathf.Abs(mousePosDiff) == 0) {
            // A press without horizontal movement re-focuses the current page, because
            // FocusToPageNumber takes 1-based numbers.
            FocusToPageNumber(currentPageIndex + 1);
        } else {
            bTranslating = true;
        }
    }
    public void HandleNonTouchInput() {
        float horizontalAxisMove = Input.GetAxis("Horizontal");
        //joystick up or down will highlight the back buttons
        float verticalAxisMove = Input.GetAxis("Vertical");

        // The axis values are turned into one-shot presses. A direction only counts in the frame
        // the axis first leaves zero or flips sign. For example, 0 then 0.4 acts once, while 0.4
        // then 0.7 is zeroed, so holding the stick does not race through pages.
        float previousXAxisValueTemp = previousXAxisValue;
        float previousYAxisValueTemp = previousYAxisValue;
        previousXAxisValue = horizontalAxisMove;
        previousYAxisValue = verticalAxisMove;

        if(previousXAxisValueTemp < 0 && horizontalAxisMove < 0) {
            horizontalAxisMove = 0f;
        }
        if(previousXAxisValueTemp > 0 && horizontalAxisMove > 0) {
            horizontalAxisMove = 0f;
        }
        if(previousYAxisValueTemp < 0 && verticalAxisMove < 0) {
            verticalAxisMove = 0f;
        }
        if(previousYAxisValueTemp > 0 && verticalAxisMove > 0) {
            verticalAxisMove = 0f;
        }

        if(Input.GetKeyDown(KeyCode.UpArrow) || verticalAxisMove != 0 || Input.GetKeyDown(KeyCode.DownArrow)) {

            //Triger the highlight only if it is visible
            if(backButton) {
                // Up and down toggle focus between the pages and the back button. The toggle only
                // happens when a back button exists.
                isPageNavActive = !isPageNavActive;
                if(isPageNavActive) {
                    backButton.Highlight();
                } else {
                    backButton.Unhighlight();
                }
                SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().joystickNavSound);
            }
        }

        if(Input.GetKeyDown(KeyCode.LeftArrow) || horizontalAxisMove < 0) {
            isPageNavActive = false;
            if(backButton) {
                backButton.Unhighlight();
            }
            Debug.Log("Left arrow");
            // Moving left stops at the first page and moving right at the last one. Either way the
            // index stays a valid list position before it is used below.
            currentPageIndex--;
            if(currentPageIndex < 0) {
                currentPageIndex = 0;
            }
            focusToGameObject(pageContainerArrayList[currentPageIndex].gameObject);
            SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().joystickNavSound);
        } else if(Input.GetKeyDown(KeyCode.RightArrow) || horizontalAxisMove > 0) {
            isPageNavActive = false;
            if(backButton) {
                backButton.Unhighlight();
            }
            currentPageIndex++;
            if(currentPageIndex >= pageContainerArrayList.Count) {
                currentPageIndex = pageContainerArrayList.Count - 1;
            }

            focusToGameObject(pageContainerArrayList[currentPageIndex].gameObject);
            SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().joystickNavSound);
        }

        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.JoystickButton0)) {
            if(GenericDialogController.isDialogVisible)
                return;
            // Confirm goes to the current page's LevelButton, or to the back button when that is
            // highlighted.
            if(isPageNavActive == false) {
                GameObject objectToHandle = pageContainerArrayList[currentPageIndex].gameObject;
                LevelButton levelButton = objectToHandle.GetComponent<LevelButton>();
                if(levelButton) {
                    levelButton.HandleKeyDownFromNonTouch();
                }


            } else {
                backButton.HandleKeyDownFromNonTouch();
            }

            return;
        }
    }
    void Update() {
        // Keyboard and joystick input is read only when there are no touches.
        if(Input.touchCount <= 0) {
            HandleNonTouchInput();
        }
        // The flag set by OnMouseUp is handled once here, in the next Update.
        if(bTranslating) {
            bTranslating = false;
            Debug.Log("SwipingPlane::Update currentItemIndex=" + currentPageIndex);

            //Find the closest page
            GameObject bestTarget = pageContainerArrayList[currentPageIndex].gameObject;
            float closestDistance = 90000f;
            Camera cam = customCamera;
            // Picks the page whose position is closest to the camera, which the drag may already
            // have slid into view.
            for(int i = 0; i < pageContainerArrayList.Count; i++) {
                float distanceToTarget = Vector3.Distance(pageContainerArrayList[i].transform.position, cam.transform.position);
                if(distanceToTarget < closestDistance) {
                    closestDistance = distanceToTarget;
                    bestTarget = pageContainerArrayList[i].gameObject;
                }
            }

            // The page number comes from the container's name, not its list position. If the drag
            // already brought another page nearest, that page is snapped to.
            if(currentPageIndex != GetPageNumberFromPage(bestTarget.GetComponent<PageContainer>()) - 1) {
                currentPageIndex = GetPageNumberFromPage(bestTarget.GetComponent<PageContainer>()) - 1;
                FocusToPageNumber(currentPageIndex + 1);
            } else {
                Debug.Log("mousePosDiff=" + mousePosDiff + " halfScreenDistance=" + screenWorldWidth);

                // Otherwise the swipe must exceed an eighth of the screen's world width to turn a
                // page. For example, with a width of 8 the threshold is 1, so a mousePosDiff of
                // -1.5 moves to the next page. A smaller swipe springs back.
                if(Mathf.Abs(mousePosDiff) > (screenWorldWidth / 8f)) {
                    if(mousePosDiff < 0) {
                        Debug.Log("index incereasing");
                        //next
                        currentPageIndex++;
                    } else {
                        Debug.Log("index decereasing");
                        //previous
                        currentPageIndex--;
                    }

                }

                if(currentPageIndex < 0) {
                    currentPageIndex = 0;
                }
                if(currentPageIndex >= pageContainerArrayList.Count) {
                    currentPageIndex = pageContainerArrayList.Count - 1;
                }
                FocusToPageNumber(currentPageIndex + 1);
            }
        }
    }

    // The page number starts with 1 here
    public int GetPageNumberForObject(GameObject objectToFind) {
        // Only direct children of each page are searched. The result is the 1-based list position,
        // or -1 when the object is not found.
        for(int i = 0; i < pageContainerArrayList.Count; i++) {
            PageContainer pageContainer = pageContainerArrayList[i];
            for(int j = 0; j < pageContainer.transform.childCount; j++) {
                if(pageContainer.transform.GetChild(j).gameObject == objectToFind) {
                    return i + 1;
                }
            }
        }
        return -1;
    }
    //Get Page Number from container Page1
    public int GetPageNumberFromPage(PageContainer container) {
        if(container) {
            string pageString = "Page";
            int pageNumber;
            // The name is expected to read like "Page3", giving 3. A suffix that does not parse
            // yields 0, and a null container yields -1.
            int.TryParse(container.name.Substring(pageString.Length), out pageNumber);
            return pageNumber;
        }
        return -1;
    }
    public void FocusToPageNumber(int pageNumber, float tweenDuration = -1) {
        // Every container whose name carries the number is focused. A number that matches none,
        // such as 0 or one past the last page, leaves the plane where it is.
        for(int i = 0; i < pageContainerArrayList.Count; i++) {
            if(GetPageNumberFromPage(pageContainerArrayList[i]) == pageNumber) {
                currentPageIndex = pageNumber - 1;
                focusToGameObject(pageContainerArrayList[i].gameObject, tweenDuration);
            }
        }
    }
    /// <summary>
    /// Runs as the iTween oncomplete message. It shows Previous except on the first index and Next
    /// except on the last.
    /// </summary>
    public void onDoneFocusing() {
        if(previousButton) {
            if(currentPageIndex <= 0) {
                previousButton.SetActive(false);
            } else {
                previousButton.SetActive(true);
            }
        }
        if(nextButton) {
            if(currentPageIndex >= pageContainerArrayList.Count - 1) {
                nextButton.SetActive(false);
            } else {
                nextButton.SetActive(true);
            }
        }
    }
    public virtual void focusToGameObject(GameObject targetGameObject, float tweenDuration = -1) {
        float duration = 1f;
        var easeType = iTween.EaseType.easeOutBack;
        //if the user clicks the same button again it plays the zoom in animation again and is expected o be too slow , making the tween faster
        if(targetGameObject == currentTargetGameObject) {
            duration = 0.25f;
            easeType = iTween.EaseType.linear;
        }
        // -1 means no duration was given, so the default chosen above is kept.
        if(tweenDuration != -1) {
            duration = tweenDuration;
        }
        iTween.Stop(gameObject);
        currentTargetGameObject = targetGameObject;
        // Moves the plane opposite the page's scaled local offset. For example, a page at local x
        // 10 on a plane scaled 0.5 sends the plane to x -5, bringing that page to x 0 when the
        // plane is unrotated.
        float targetX = -(targetGameObject.transform.localPosition.x * transform.localScale.x);
        iTween.MoveTo(gameObject, iTween.Hash("x", targetX, "time", duration, "delay", 0, "easeType", easeType, "oncomplete", "onDoneFocusing"));

        for(int i = 0; i < pageContainerArrayList.Count; i++) {
            Transform highlighter = pageContainerArrayList[i].transform.Find("Highlighter");
            if(pageContainerArrayList[i] == targetGameObject) {
                if(highlighter) {
                    highlighter.gameObject.SetActive(false);
                }
                currentPageIndex = i;

            } else {
                if(highlighter) {
                    highlighter.gameObject.SetActive(false);
                }
            }
        }
    }
    public override void HandleButtonClick(GenericButton button) {
        // The button names decide the direction. Both buttons are then hidden until onDoneFocusing
        // shows the right ones again.
        int currentPageNumber = currentPageIndex + 1;
        if(button.name == "NextButton") {
            FocusToPageNumber(currentPageNumber + 1);
        }
        if(button.name == "PreviousButton") {
            FocusToPageNumber(currentPageNumber - 1);
        }
        if(nextButton) {
            nextButton.SetActive(false);
        }
        if(previousButton) {
            previousButton.SetActive(false);
        }

    }
}
