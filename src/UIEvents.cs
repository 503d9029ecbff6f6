/*
 * Drives the menu screen's buttons and dialogs. On wake it finds the dialog objects by name, and
 * at start it hides the confirm dialogs; after that it shows or hides them through their
 * HelpDialog or OptionsBoardController components as buttons fire. Showing a counted dialog raises
 * visibleDialogCount, and the close handlers lower it half a second later, while the reset and
 * acknowledgement paths also set and clear the shared GenericDialogController.isDialogVisible
 * flag. Volume sliders broadcast their value to every active GameObject by message, and scene
 * changes wait for the click sound to finish before loading asynchronously.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


[DisallowMultipleComponent]
public class UIEvents : MonoBehaviour
{
    AsyncOperation async;
    public GameObject exitConfirmDialog;
	public GameObject messageDialog;
	public GameObject sellCollectibleDialog;
	public GameObject buyDialog;
	public GameObject levelSelectBoardController;
	public GameObject acknowledgementDialog;
	public GameObject resetGameConfirmDialog;
	public GameObject helpDialog;
	public GameObject optionsDialog;
    
    /// <summary>
    /// Counters for the debug-mode unlock checked in OnTallenoButtonClicked; levelButtonClickCount
    /// is only incremented here.
    /// </summary>
    public int tallenoButtonClickCount;
    public int levelButtonClickCount;
    public int quitButtonClickCount;

    /// <summary>
    /// Number of counted dialogs open. It rises at once on show but falls 0.5 s after close, so it
    /// stays above zero briefly after a dialog disappears.
    /// </summary>
    public int visibleDialogCount = 0;

    /// <summary>
    /// Shared instance, set by the first UIEvents to wake.
    /// </summary>
    public static UIEvents instance;

    /// <summary>
    /// Runs after Awake, so the dialogs were already found by name while still active;
    /// GameObject.Find does not return inactive objects, so deactivating them here keeps the
    /// references valid.
    /// </summary>
    void Start()
    {
        if (sellCollectibleDialog) {
            sellCollectibleDialog.SetActive(false);
        }
        
        if (exitConfirmDialog) {
            exitConfirmDialog.SetActive(false);
        }
        
		if(resetGameConfirmDialog) {
			resetGameConfirmDialog.GetComponent<HelpDialog>().Hide();
			resetGameConfirmDialog.SetActive(false);
		}

		if(acknowledgementDialog) {
			acknowledgementDialog.GetComponent<HelpDialog>().Hide();
			acknowledgementDialog.SetActive(false);
		}
    }

    void Awake()
    {
        // Each lookup returns null when no active object has that name; Start checks for null
        // before hiding.
        sellCollectibleDialog = GameObject.Find("SellCollectibleDialog");
        helpDialog = GameObject.Find("HelpDialog");
		acknowledgementDialog = GameObject.Find("AcknowledgementDialog");
        exitConfirmDialog = GameObject.Find("ExitConfirmDialog");
        resetGameConfirmDialog = GameObject.Find("ResetGameConfirmDialog");
        optionsDialog = GameObject.Find("OptionsDialog");
		levelSelectBoardController = GameObject.Find("LevelSelectBoard");
        buyDialog = GameObject.Find("BuyCharacterDialog");
		messageDialog = GameObject.Find("MessageDialog");
        
        // The first instance becomes the shared one, and any later copy destroys its own
        // GameObject.
        if (!instance) {
            instance = this;
        } else {
            Destroy(gameObject);
            return;
        }
    }

	public void ShowMessageDialog(string message) {
		messageDialog.GetComponent<HelpDialog>().Show(message);
	}

    public void ChangeMusicLevel(Slider slider)
    {
		if(slider == null) { 
			return;
		}

        // SendMessage goes to every active GameObject, and DontRequireReceiver skips objects
        // without an OnMusicVolumeChanged method without error. The value is scaled by 100, so a
        // slider at 0.35 sends 35.
        GameObject[] gameObjects = FindObjectsOfType<GameObject>();
		foreach(GameObject go in gameObjects) {
			go.SendMessage("OnMusicVolumeChanged", slider.value * 100, SendMessageOptions.DontRequireReceiver);
		}
    }

    public void OnPlayButtonClicked() {
        levelButtonClickCount ++;
    }

    public void OnWebsiteButtonClicked() {
    }

    public void OnTallenoButtonClicked() {
        tallenoButtonClickCount ++;
        
        // Needs both counts: after opening the exit dialog once, the fifth click here turns debug
        // mode on. With no exit-dialog opening the fifth click does nothing, but later clicks
        // still count.
        if (tallenoButtonClickCount >= 5 && quitButtonClickCount >= 1) {
            LManager.DEBUG_MODE = true;
        }
    }

    public void ChangeEffectsLevel(Slider slider)
    {
		if(slider == null) {
			return;
		}

        // Same broadcast as ChangeMusicLevel, sent as OnSoundVolumeChanged.
        GameObject[] gameObjects = FindObjectsOfType<GameObject>();
		foreach(GameObject go in gameObjects) {
			go.SendMessage("OnSoundVolumeChanged", slider.value * 100, SendMessageOptions.DontRequireReceiver);
		}
    }

    public void ShowHelpDialog()
    {
        // The help dialog is not counted in visibleDialogCount and does not set the shared flag.
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        helpDialog.GetComponent<HelpDialog>().Show();
    }

    public void ShowResetGameConfirmDialog()
    {
        visibleDialogCount ++;
        GenericDialogController.isDialogVisible = true;
        resetGameConfirmDialog.GetComponent<HelpDialog>().Show();
    }

    public void ShowBuyDialog() {
        visibleDialogCount ++;
        GenericDialogController.isDialogVisible = true;
        buyDialog.GetComponent<HelpDialog>().Show();
    }

	public void ShowAcknowlegmentDialog() {
		visibleDialogCount ++;
		GenericDialogController.isDialogVisible = true;
		acknowledgementDialog.GetComponent<HelpDialog>().Show();
	}

    public void ShowOptionsDialog() 
    {
        optionsDialog.GetComponent<OptionsBoardController>().Show();
    }

    /// <summary>
    /// Unlike the other counted dialogs, this one leaves GenericDialogController.isDialogVisible
    /// unchanged, and each opening also counts toward the debug-mode unlock.
    /// </summary>
    public void ShowExitConfirmDialog()
    {
        visibleDialogCount ++;
        quitButtonClickCount ++;

        exitConfirmDialog.GetComponent<HelpDialog>().Show();
    }

    public void DecreaseVisibleDialogCount()
    {
        visibleDialogCount --;
    }

    public void ResetGameConfirmDialogEvent(GameObject clickedButton) {
		
		if(clickedButton == null) { 
			return;
		}
		
        // The count drops 0.5 s later, not now, so code reading it still sees a dialog open during
        // that interval.
        DelayDecreasingVisibleDialogCount();

        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);

		// Buttons are told apart by GameObject name, so any other name only plays the click and
		// closes the dialog.
		if (clickedButton.name.Equals("YesButton")) {
			Debug.Log("Reset Game Confirm Dialog : Yes button clicked");
			LevelManager.ResetStats();
            if (levelSelectBoardController) {
                levelSelectBoardController.GetComponent<LevelSelectBoardController>().UpdateButtons();
            }
		} else if (clickedButton.name.Equals("NoButton")) {
			Debug.Log("Reset Game Confirm Dialog : No button clicked");
		}
        
        GenericDialogController.isDialogVisible = false;
        resetGameConfirmDialog.GetComponent<HelpDialog>().Hide();
    }

    public void DelayDecreasingVisibleDialogCount()
    {
        // Invoke finds the method by its name string, so renaming DecreaseVisibleDialogCount stops
        // the decrement without a compile error.
        Invoke("DecreaseVisibleDialogCount", 0.5f);
    }

    public void AcknowledgementDialogEvent(GameObject clickedButton) {
		
		if(clickedButton == null) { 
			return;
		}
		
        DelayDecreasingVisibleDialogCount();

        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);

        GenericDialogController.isDialogVisible = false;

        acknowledgementDialog.GetComponent<HelpDialog>().Hide();
    }

    public void ExitConfirmDialogEvent(GameObject clickedButton)
    {
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);

        if (clickedButton.name.Equals("YesButton")) {
            Debug.Log("Exit Confirm Dialog : Yes button clicked");
            // Application.Quit has no effect when running inside the Unity editor.
            Application.Quit();
        } else if (clickedButton.name.Equals("NoButton")) {
            Debug.Log("Exit Confirm Dialog : No button clicked");
        }

        DelayDecreasingVisibleDialogCount();

        exitConfirmDialog.GetComponent<HelpDialog>().Hide();
    }

    public void LoadHowToPlayScene()
    {
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        // Delays the load by the click clip's length in seconds so the sound finishes before the
        // scene changes; the step-two method is found by name.
        Invoke("LoadHowToPlaySceneStep2", SoundFxManager.GetInstance().buttonClickSound.length);
    }

    public void LoadWorldsScene()
    {
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        Invoke("LoadWorldsSceneStep2", SoundFxManager.GetInstance().buttonClickSound.length);
    }

    void LoadHowToPlaySceneStep2()
    {
        StartCoroutine(LoadSceneAsync("HowToPlayScene"));
    }

    void LoadWorldsSceneStep2()
    {
        StartCoroutine(LoadSceneAsync("WorldSelectScene"));
    }

    public void PlayClickSound()
    {
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
    }

    public void ResetTheGame()
    {
        Debug.Log("Reset the game...");

        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
    }

    IEnumerator LoadSceneAsync(string sceneName) 
    {
        // A null or empty name loads nothing and the coroutine ends at once; otherwise it yields
        // one frame at a time until the load reports done.
        if (!string.IsNullOrEmpty(sceneName)) {
            AsyncOperation async = Application.LoadLevelAsync(sceneName);
            while (!async.isDone) {
                yield return 0;
            }
        }
    }
}
