/*
 * Help dialog whose visibility is driven by the Animator's Running flag, with its title and body
 * text written into the child objects TitleText and Text.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class HelpDialog : MonoBehaviour
{
    public Animator dialogAnimator;

    void Awake()
    {
        // Falls back to an Animator on the same object when none is assigned in the Inspector.
        if (dialogAnimator == null)
        {
            dialogAnimator = GetComponent<Animator>();
        }
    }

    public void SetTitleText(string message)
    {
        // Throws a NullReferenceException if no direct child named TitleText exists.
        GameObject titleTextGO = transform.Find("TitleText").gameObject;
        titleTextGO.GetComponent<Text>().text = message;
    }

    public void SetText(string message)
    {
        GameObject textGO = transform.Find("Text").gameObject;
        textGO.GetComponent<Text>().text = message;
    }

    /// <summary>
    /// Each activation resets the dialog to hidden.
    /// </summary>
    void OnEnable()
    {
        Hide();
    }

    public void Show()
    {
        // UIEvents deactivates its dialogs in Start; an inactive Animator would not play.
        gameObject.SetActive(true);
        if (dialogAnimator == null)
        {
            return;
        }

        // This must come after SetActive: activating an inactive object runs OnEnable, whose Hide
        // clears Running.
        dialogAnimator.SetBool("Running", true);
    }

    public void Show(string message)
    {
        SetText(message);
        Show();
    }

    public void Hide()
    {
        // Stops coroutines started by this component before clearing Running.
        StopAllCoroutines();

        if (dialogAnimator == null)
        {
            return;
        }

        dialogAnimator.SetBool("Running", false);
    }
}
