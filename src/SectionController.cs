/*
 * Base for screen sections that slide with iTween between the position recorded in Awake (hidden)
 * and the origin at the same z (shown), deactivating the object once hiding finishes. It also runs
 * an optional named start-up method, tracks the screen size for layout, and reports every tabbing
 * request as unhandled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SectionController : IButtonHandler
{
  public int lastScreenWidth;
  public int lastScreenHeight;
  public Vector3 initialPosition;
  /// <summary>
  /// Name of a method on this object that Start runs through Invoke with zero delay; skipped when
  /// empty.
  /// </summary>
  public string initialAction;
  public float startDisplayTime;

  public ButtonController buttonController;

  public GenericButton activeButton;

  protected bool isVisible = true;
  /// <summary>
  /// Lets the first Show or Hide run even when isVisible already matches, so the first transition
  /// is always animated.
  /// </summary>
  protected bool isFirstAction = true;
    
  public virtual void Awake()
  {
    initialPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
  }

  public virtual void Start()
  {
    if (initialAction != string.Empty)
    {
      Invoke(initialAction, 0.0f);
    }
  }

  public virtual void Hide()
  {
    if ( (isVisible == false) && (isFirstAction == false) ) 
    {
      return;
    }
    
    isFirstAction = false;
    
    isVisible = false;
    
    // Stopping any running tween first keeps an unfinished show from competing with the hide move.
    iTween.Stop(this.gameObject);
    iTween.MoveTo(gameObject, iTween.Hash("position", initialPosition, "time", 1.0f, "oncomplete", "onDoneHiding", "oncompletetarget", this.gameObject));
  }

  public virtual void Deactivate()
  {
    this.gameObject.SetActive(false);
  }

  public virtual void Show()
  {
    // Activated before the guard, so a section already marked visible is still re-enabled.
    gameObject.SetActive(true);
    
    if ( (isVisible == true) && (isFirstAction == false) )
    {
      return;
    }
    
    isFirstAction = false;
    
    isVisible = true;
    
    startDisplayTime = Time.time;
    
    iTween.Stop(this.gameObject);
    iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, initialPosition.z), "time", 1.0f, "oncomplete", "onDoneShowing", "oncompletetarget", this.gameObject));
  }

  public override void HandleButtonPreClick(GenericButton button)
  {
    Debug.Log("SectionController::HandleButtonPreClick");
  }

  public virtual void ActivateButtonController()
  {
    // Looks up the ButtonController on this same object on every call and gives it the stored
    // active button.
    buttonController = GetComponent<ButtonController>();
    
    if (buttonController && activeButton)
    {
      buttonController.UnhighlightAll();
      buttonController.SetActiveButton(activeButton);
    } 
  }
    
  public virtual void Update()
  {
    // Any resolution change calls AdjustPositions. Overrides must still record the new size, as
    // the base does, or this fires every frame.
    if ( (lastScreenWidth != Screen.width) || (lastScreenHeight != Screen.height) )
    {
      AdjustPositions();
    }
  }
  
  /// <summary>
  /// Returning false marks the tabbing request as not handled.
  /// </summary>
  public override bool HandleTabbingLeft(GenericButton button)
  {
    return false;
  }

  public override bool HandleTabbingRight(GenericButton button)
  {
    return false;
  }

  public override bool HandleTabbingUp(GenericButton button)
  {
    return false;
  }

  public override bool HandleTabbingDown(GenericButton button)
  {
    return false;
  }
  
  public virtual void AdjustPositions()
  {
    lastScreenWidth = Screen.width;
    lastScreenHeight = Screen.height;
  }
  
  /// <summary>
  /// iTween callback named in Hide's oncomplete option.
  /// </summary>
  public virtual void onDoneHiding()
  {
    Deactivate();
  }
  
  public virtual void onDoneShowing()
  {
  }
  
  public virtual bool IsVisible()
  {
    return isVisible;
  }
  
  public virtual void ShowTitleBoard()
  {
  }

  public override void HandleButtonClick(GenericButton button)
  {
    Debug.Log("SectionController::HandleButtonClick " + button.name + " clicked");
  }

  public override bool HandleButtonDown(GenericButton button)
  {
    Debug.Log("SectionController::HandleButtonDown " + button.name + " clicked");
    return false;
  }
}
