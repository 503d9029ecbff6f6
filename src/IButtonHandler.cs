/*
 * Base class for components that receive GenericButton events; each method is a default for
 * subclasses to override, either logging or returning false for not handled.
 */
using UnityEngine;

public class IButtonHandler : MonoBehaviour {

    virtual public bool HandleButtonDown(GenericButton  button)
    {
        return false;
    }

    virtual public void HandleButtonPreClick(GenericButton  button)
    {
        Debug.Log("IButtonHandler::HandleButtonPreClick");
    }

    virtual public void HandleButtonClick(GenericButton  button)
    {
        Debug.Log("IButtonHandler::HandleButtonClick " + button.name);
    }

    virtual public bool HandleTabbingLeft(GenericButton  button)
    {
        // GenericButton.HandleTabbingLeft and its siblings return this result to their callers
        // unchanged.
        return false;
    }

    virtual public bool HandleTabbingRight(GenericButton  button)
    {
        return false;
    }

    virtual public bool HandleTabbingUp(GenericButton  button)
    {
        return false;
    }

    virtual public bool HandleTabbingDown(GenericButton  button)
    {
        return false;
    }
}
