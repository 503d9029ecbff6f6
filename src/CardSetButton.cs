/*
 * A card-set selection button that counts presses from both touch or mouse and non-touch keys
 * before handing them to the base handler. Select shows the "Selected" child layer and records
 * this GameObject's name as LevelManager.cardSetName, and Unselect hides the layer. When the
 * zoom-out finishes, the name is stored again, the board name is passed to the loading screen, and
 * LoadingScene is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardSetButton : RubberButton  {

    public static GameObject cantPlayLevelDialog = null;
    private List<GameObject> starsArrayList = new List<GameObject>();
    private List<GameObject> starsOffArrayList = new List<GameObject>();
    public bool isLocked = false;
    public int clickCount = 0;
    public GameObject selectedStateLayer;

	public CardSetButton () {
	}

    public override void Start() {
        base.Start();
        
        // Every Start sets this to true, so the field's initial or inspector value does not
        // survive.
        isLocked = true;

        // A child named "Selected" is required here, otherwise Find returns null and the
        // .gameObject access throws.
        selectedStateLayer = transform.Find("Selected").gameObject;
        selectedStateLayer.SetActive(false);
    }

    override public void HandleKeyDownFromNonTouch() {
        clickCount++;
        base.HandleKeyDownFromNonTouch();
    }

    override public void OnMouseDown() {
        clickCount++;
        base.OnMouseDown();
    }

    public void Select() {
        selectedStateLayer.SetActive(true);
        LevelManager.cardSetName = gameObject.name;
    }

    public void Unselect() {
        selectedStateLayer.SetActive(false);
    }



    override public void DoneZoomOut() {
        Debug.Log("LevelButton::DoneZoomOut LevelManager.levelNo="+LevelManager.levelNo);
        LevelManager.cardSetName = gameObject.name;
        // Set before LoadLevel so the value is already in place when LoadingScene starts.
        LoadingScreenController.nextSceneName = LevelManager.boardName;
        Application.LoadLevel("LoadingScene");
    }


}
