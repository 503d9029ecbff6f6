/*
 * Moves keyboard and joystick focus among GenericButton children. Start or AddButtons collects the
 * buttons. Each Update reads the arrow keys and the Horizontal/Vertical axes, throttles repeated
 * stick moves, and moves the highlight through the active button's tabbing arrays using
 * FindActive. Touch input suspends all of this and clears highlights when touch starts and again
 * when it ends. While a dialog is visible, navigation and confirm are ignored unless the active
 * button's handler is that dialog. Confirm keys call the active button's non-touch handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonController : MonoBehaviour
{
  public List<GenericButton> listOfButtons = new List<GenericButton>();

  public GenericButton activeButton;

  /// <summary>
  /// Axis values after dominant-axis zeroing, saved on the last frame that got past the throttle;
  /// used to tell whether the stick is still held in the same direction.
  /// </summary>
  public float previousXAxisValue;
  public float previousYAxisValue;

  public bool isControllerAvailable;

  public bool isTouchDetected;

  /// <summary>
  /// Time.timeSinceLevelLoad of the last accepted move or confirm; Update compares it against a 0.2
  /// s window.
  /// </summary>
  public float lastJoystickMoveTime;

  public TextMesh hTextMesh;
  public TextMesh vTextMesh;

  public virtual void Start()
  {
    // Only direct children are scanned, in hierarchy order, so the first child with a
    // GenericButton becomes the default active button.
    for (int i = 0; i < transform.childCount; ++i)
    {
      GameObject childGameObject = transform.GetChild(i).gameObject;
      GenericButton genericButton = childGameObject.GetComponent<GenericButton>();
      if (genericButton)
      {
        listOfButtons.Add(genericButton);
      }
    }
    
    // SetActiveButton also highlights the button, unlike the plain assignment in AddButtons, but
    // it changes nothing while touch is detected.
    if (!activeButton)
    {
      if (listOfButtons.Count > 0)
      {
        SetActiveButton(listOfButtons[0]);
      }
    }
  }
  
  public void Awake()
  {
    string[] names = Input.GetJoystickNames();
    
    isControllerAvailable = true;
  }
  
  public void AddButtons(GameObject containerGameObject)
  {
    for (int i = 0; i < containerGameObject.transform.childCount; ++i)
    {
      GameObject childGameObject = containerGameObject.transform.GetChild(i).gameObject;
      GenericButton genericButton = childGameObject.GetComponent<GenericButton>();
      if (genericButton)
      {
        listOfButtons.Add(genericButton);
      }
    }
    
    // Assigned without highlighting, so this first button stays unhighlighted until something else
    // highlights it.
    if (!activeButton)
    {
      if (listOfButtons.Count > 0)
      {
        activeButton = listOfButtons[0];
      }
    } 
  }
    
  public void SetActiveButton(GenericButton newActiveButton)
  {
    // Focus changes are refused during touch. Otherwise all highlights are cleared first, even
    // when no controller is available and the method returns before assigning.
    if ( (!isTouchDetected) && (!Util.IsTouchDetected()) )
    {
      UnhighlightAll();
      
      Debug.Log("SetActiveButton " + newActiveButton);

      if (!isControllerAvailable)
      {
        return;
      }
      
      activeButton = newActiveButton;
      
      if (activeButton != null)
      {
        Debug.Log("SetActiveButton " + newActiveButton.name);
        activeButton.Highlight();
      }
    }
  }
  
  /// <summary>
  /// Returns the first non-null entry that is active in the hierarchy and enabled, and optionally
  /// makes it the highlighted active button. It returns null when no entry qualifies, which lets
  /// the &amp;&amp; chains in Update fall back to the other direction's list.
  /// </summary>
  private GenericButton FindActive(GenericButton[] genericButtonsList, bool shouldSetAsActive)
  {  
    for (int i = 0; i < genericButtonsList.Length; ++i)
    {
      GenericButton genericButton = genericButtonsList[i];
      
      if (genericButton)
      {
        if (genericButton.gameObject.activeInHierarchy && genericButton.IsEnabled())
        {
          if (shouldSetAsActive)
          {
            activeButton = genericButton;
            
            activeButton.Highlight();
          }
          
          return genericButton;
        }
      }
    }
    
    return null;
  }
  
  public void UnhighlightAll()
  {
    for (int i = 0; i < listOfButtons.Count; ++i)
    {
      GenericButton genericButton = listOfButtons[i];
      
      // Only buttons that are active and enabled are told to unhighlight.
      if (genericButton.gameObject.activeInHierarchy && genericButton.IsEnabled())
      {
        genericButton.Unhighlight();
      }
    }
  }

  public void Update()
  {
    // Clears highlights once on the frame touch begins, then skips all controller handling while
    // touch lasts. The branch below clears them again on the first frame after touch ends.
    if (Util.IsTouchDetected())
    {
      if (!isTouchDetected)
      {
        UnhighlightAll();
      }

      isTouchDetected = true;
      
      return;
    }
    else if (isTouchDetected)
    {
      UnhighlightAll();
    }
    
    isTouchDetected = false;
    
    if (!isControllerAvailable)
    {
      return;
    }
    
    if (activeButton)
    {
      // With a dialog up, input is ignored unless the active button's handler is that dialog, so
      // focus cannot move to buttons behind it.
      if ( (GenericDialogController.isDialogVisible == true) && (activeButton.mButtonHandler != GenericDialogController.currentlyVisibleDialog) )
      {
        return;
      }
    }

    float horizontalAxis = Input.GetAxis("Horizontal");
    float verticalAxis = Input.GetAxis("Vertical");

    float joystickMoveDeltaTime = Time.timeSinceLevelLoad - lastJoystickMoveTime;

    // Optional on-screen readout of the raw axes and the time since the last move.
    if (hTextMesh)
    {
      hTextMesh.text = "H=" + horizontalAxis
      + " V=" + verticalAxis
      + " DT=" + joystickMoveDeltaTime;
    }

    // While the stick stays on the same side of an axis as last time, only one move per 0.2 s gets
    // through. Example: previous X -0.9, now -0.8, 0.1 s since the last move, so Update returns;
    // at 0.25 s the move is accepted. These returns also skip the confirm keys below for that
    // frame.
    float joystickMoveDeltaTimeThreshold = 0.2f;
    if ((previousXAxisValue < 0.0f) && (horizontalAxis < 0) && (joystickMoveDeltaTime < joystickMoveDeltaTimeThreshold))
    {
      return;
    }
    if ((previousXAxisValue > 0.0f) && (horizontalAxis > 0) && (joystickMoveDeltaTime < joystickMoveDeltaTimeThreshold))
    {
      return;
    }

    if ((previousYAxisValue < 0.0f) && (verticalAxis < 0) && (joystickMoveDeltaTime < joystickMoveDeltaTimeThreshold))
    {
      return;
    }
    
    if ((previousYAxisValue > 0.0f) && (verticalAxis > 0) && (joystickMoveDeltaTime < joystickMoveDeltaTimeThreshold))
    {
      return;
    }
    
    float joystickThreshold = 0.75f;
    
    // Keeps only the dominant axis: H 0.8 with V -0.3 becomes V 0. When the magnitudes are equal,
    // both are kept.
    if (Mathf.Abs(horizontalAxis) > Mathf.Abs(verticalAxis))
    {
      verticalAxis = 0;
    }
    else if (Mathf.Abs(horizontalAxis) < Mathf.Abs(verticalAxis))
    {
      horizontalAxis = 0;
    }

    // Saved before the 0.75 test, so even a small deflection such as 0.3 arms the same-direction
    // throttle check on the next frame.
    previousXAxisValue = horizontalAxis;
    previousYAxisValue = verticalAxis;

    // Left or up: an arrow key press, or the stick past 0.75 to the left or up.
    if ((Input.GetKeyDown(KeyCode.LeftArrow)) 
      || (Input.GetKeyDown(KeyCode.UpArrow))
      || (horizontalAxis < -joystickThreshold)
      || (verticalAxis > joystickThreshold)
    )
    {
      lastJoystickMoveTime = Time.timeSinceLevelLoad;
      
      Debug.Log("ButtonController  Left arrow");
      
      if (activeButton)
      {
        activeButton.Unhighlight();

        // Up takes precedence over left when UpArrow is pressed or the stick points up. The
        // button's own handler goes first, then its tabbingUp list, then tabbingLeft as the
        // fallback.
        if ( (Input.GetKeyDown(KeyCode.UpArrow)) || (verticalAxis > 0.0f) )
        {
          if (!activeButton.HandleTabbingUp())
            if (!FindActive(activeButton.tabbingUp, true))
              FindActive(activeButton.tabbingLeft, true);
        }
        else
        {
          if (!activeButton.HandleTabbingLeft())
            if (!FindActive(activeButton.tabbingLeft, true))
              FindActive(activeButton.tabbingUp, true);
        }
        
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().joystickNavSound);
        
        Debug.Log("Active button is now " + activeButton.name);
      }
    }
    else if ((Input.GetKeyDown(KeyCode.RightArrow)) 
      || (Input.GetKeyDown(KeyCode.DownArrow))
      || (horizontalAxis > joystickThreshold)
      || (verticalAxis < -joystickThreshold)
    )
    {
      lastJoystickMoveTime = Time.timeSinceLevelLoad;

      Debug.Log("ButtonController Right arrow");
      
      if (activeButton)
      {
        activeButton.Unhighlight();

        // Mirrors the left/up case: down tries tabbingDown then tabbingRight, otherwise
        // tabbingRight then tabbingDown.
        if ( (Input.GetKeyDown(KeyCode.DownArrow)) || (verticalAxis < 0.0f) )
        {
          if (!activeButton.HandleTabbingDown())
            if (!FindActive(activeButton.tabbingDown, true))
              FindActive(activeButton.tabbingRight, true);
        }
        else
        {
          if (!activeButton.HandleTabbingRight())
            if (!FindActive(activeButton.tabbingRight, true))
              FindActive(activeButton.tabbingDown, true);
        }
        
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().joystickNavSound);
        
        Debug.Log("Active button is now " + activeButton.name);
      }
    }
    
    if ((Input.GetKeyDown(KeyCode.Return)) 
      || (Input.GetKeyDown(KeyCode.KeypadEnter))
      || (Input.GetKeyDown(KeyCode.JoystickButton0))
    )
    {
      // Don't allow joystick 'A' button to trigger button clicks if we
      // are in touch mode since it will often trigger the handling
      // of the active button.  Only accept virtual joystick 'A'
      // button clicks if not in touch mode.
      if (Util.IsTouchDetected())
      {
        return;
      }
      
      Debug.Log("ButtonController button click");
      
      if (activeButton)
      {
        if ( (GenericDialogController.isDialogVisible == true) && (activeButton.mButtonHandler != GenericDialogController.currentlyVisibleDialog) )
        {
          return;
        }
        
        activeButton.HandleKeyDownFromNonTouch();
      }
      else
      {
        Debug.Log("ButtonController click detected but there's no active button");
      }
      
      // A confirm also restarts the 0.2 s throttle window.
      lastJoystickMoveTime = Time.timeSinceLevelLoad;
    }
  }

  /// <summary>
  /// Only logs here; it is virtual so subclasses can replace it.
  /// </summary>
  public virtual void HandleButtonClick(GenericButton button)
  {
    Debug.Log("ButtonController HandleButtonClick " + button.name);
  }

  public virtual void OnApplicationQuit()
  {
    Debug.Log("OnApplicationQuit");
  }
}
