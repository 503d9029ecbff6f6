/*
 * Drives a popup: sets its TextMeshPro text, and on Open plays a sound through SoundFxManager,
 * then starts the Animator's Open state; Close starts the Close state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class FPPopupAnimator : MonoBehaviour
{
    public AudioClip openSound;
    public AudioClip customSound;

    public FPPopupAnimator()
    {
    }

    private void Awake()
    {
    }

    public void SetText(string message) {
        GetComponent<TextMeshProUGUI>().text = message;
    }

    public void Open()
    {
        if (customSound) {
            SoundFxManager.GetInstance().Play(customSound);
        } else {
            SoundFxManager.GetInstance().Play(openSound);
        }

        // Cleared so that a custom sound is used for one opening only.
        customSound = null;

        GetComponent<Animator>().Play("Open");
    }

    public void Close()
    {
        GetComponent<Animator>().Play("Close");
    }
}
