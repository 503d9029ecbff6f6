/*
 * Lays out a top HUD bar against the GUI camera's top edge and shows a score and a minutes:seconds
 * time on it. Awake finds the bar and keypad objects, Start runs the layout pass and shows a zero
 * score, and Update reruns the layout whenever the screen size differs from the one the last pass
 * recorded. The layout pass also caches both text meshes and the score text's baseline scale,
 * which the score pulse grows from and returns to.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour {
	
	private bool DEBUG = true;

    private GameObject topBar;

    public Vector3 centerTopPosition;
    EasyFontTextMesh scoreTextMesh;
    EasyFontTextMesh timeTextMesh;
    Vector3 scoreTextMeshOriginalScale;

    public GameObject keypad;

    /// <summary>
    /// Screen size seen by the last layout pass; Update compares against it to detect a resize.
    /// </summary>
    public int lastScreenWidth;
    public int lastScreenHeight;

    void Awake()
    {
        keypad = GameObject.Find("KeypadButtons");
       
        topBar = GameObject.Find("TopBar");
    }
    // Use this for initialization
    void Start () {
        AdjustPosition();
        SetScore(0);

    }
	
	// Update is called once per frame
	void Update () {
        if (lastScreenWidth != Screen.width || lastScreenHeight != Screen.height) {
            AdjustPosition();
        }
    }

    private void AdjustPosition()
    {
        lastScreenWidth = Screen.width;
        lastScreenHeight = Screen.height;

        float distanceBarXOffset = 0f;
        float distanceBarYOffset = 0.5f;
        if (Util.isTV()) {
            distanceBarXOffset = 1.5f;
            distanceBarYOffset = 1.5f;
        }
        distanceBarYOffset = 3.85f;
        // Half the bar collider's height; only 0.8 of it is subtracted below when placing the bar.
        float topOfBarOffset = topBar.GetComponent<BoxCollider2D>().size.y / 2;

        Camera guiCam = GameObject.Find("GUICamera").GetComponent<Camera>();

        // Called before the screen-to-world conversions below, so they use the camera as this call
        // leaves it.
        Util.FitAspectRatio(14,10, guiCam);
        centerTopPosition = guiCam.ScreenToWorldPoint(new Vector3(Screen.width /2, Screen.height, 0));
        float topOfScreenYOffset = guiCam.ScreenToWorldPoint(new Vector3(0, Screen.height ,0)).y / 2;

        Vector3 topLeftPosition = guiCam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        Vector3 topRightPosition = guiCam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        Vector3 bottomRight = guiCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));

        // Centres the bar horizontally under the top edge; with a collider height of 2, its y is
        // topY - 0.8 - 3.85.
        topBar.transform.position = new Vector3(centerTopPosition.x, centerTopPosition.y - topOfBarOffset * 0.8f - distanceBarYOffset, topBar.transform.position.z);
        
        Transform scoreTrans = topBar.transform.Find("ScoreStat");       
        BoxCollider2D scoreCollider = scoreTrans.GetComponent<BoxCollider2D>();
        // Local x is the screen's right edge relative to this object, pulled back by half the
        // score collider's width.
        scoreTrans.localPosition = new Vector3((- transform.position.x + topRightPosition.x) - scoreCollider.size.x / 2, scoreTrans.localPosition.y, 1);

        Transform optionsTrans = topBar.transform.Find("OptionsButton");
        BoxCollider optionsCollider = optionsTrans.GetComponent<BoxCollider>();
        optionsTrans.localPosition = new Vector3((topLeftPosition.x - transform.position.x) * optionsTrans.transform.localScale.x + distanceBarXOffset, optionsTrans.transform.localPosition.y, 1);

        Transform distanceTrans = topBar.transform.Find("DistanceBar");
        BoxCollider distanceCollider = distanceTrans.GetComponent<BoxCollider>();
        distanceTrans.localPosition = new Vector3((topLeftPosition.x - transform.position.x) * 1 / distanceTrans.transform.localScale.x + distanceBarXOffset, distanceTrans.transform.localPosition.y, 1);

        scoreTextMesh = scoreTrans.Find("ScoreStatText").GetComponent<EasyFontTextMesh>();
        timeTextMesh = topBar.transform.Find("TimeStat/TimeStatText").GetComponent<EasyFontTextMesh>();
        // The baseline scale is captured on the first layout pass only, so a pass that runs
        // mid-zoom does not record the enlarged scale.
        if (scoreTextMeshOriginalScale == Vector3.zero)
            scoreTextMeshOriginalScale = new Vector3(scoreTextMesh.transform.localScale.x, scoreTextMesh.transform.localScale.y, scoreTextMesh.transform.localScale.z);

        // Raised at the end of every layout pass, so it fires again on each resize.
        GameEventManager.TriggerMonoStartedEvent(this.gameObject);

        // Anchors the keypad at the screen's bottom-right corner.
        keypad.transform.position = new Vector3(topRightPosition.x, bottomRight.y, keypad.transform.position.z);

    }





    public void SetTime(float timeInSeconds) {
        // For 125.7 seconds, minutes is 2 and seconds is FloorToInt(5.7) = 5, shown as "02:05".
        int minutes = Mathf.FloorToInt(timeInSeconds / 60F);
        int seconds = Mathf.FloorToInt(timeInSeconds - minutes * 60);

        // timeTextMesh is found beside the score text in the layout pass.
        timeTextMesh.Text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    public void SetScore(int score) {
        // The text mesh exists only after a layout pass; before that, the call does nothing.
        if (scoreTextMesh) {
            // Pads to three digits, so 7 shows as "007"; 1234 shows in full.
            scoreTextMesh.Text = score.ToString("000");
            ZoomInScore();
        }

    }
    private void ZoomInScore() {
        float zoomInMultiplier= 1.05f;
        float resetDelay = .75f; 

        // Stops a pulse that is already running, so rapid score changes restart from one tween.
        iTween.Stop(scoreTextMesh.gameObject);
        // Ping-pongs between the current scale and 1.05 times the baseline every 0.25 seconds
        // until ZoomOutScore stops it.
        iTween.ScaleTo(scoreTextMesh.gameObject, iTween.Hash(
            "x", scoreTextMeshOriginalScale.x * zoomInMultiplier,
            "y", scoreTextMeshOriginalScale.y * zoomInMultiplier,
            "loopType", iTween.LoopType.pingPong,
            "time", 0.25f
            ));
        scoreTextMesh.GetComponent<Renderer>().material.SetColor("_Color", Color.green);
        // Looked up by method name, so renaming ZoomOutScore breaks this call without a compile
        // error.
        Invoke("ZoomOutScore", resetDelay);
    }
    private void ZoomOutScore() {
        
        iTween.Stop(scoreTextMesh.gameObject); //NOTE: if we dont stop the loop, then the loop effect will continue and we'll never reach our goal
        scoreTextMesh.GetComponent<Renderer>().material.SetColor("_Color", Color.white);
        float timeItTakesToResetScore = 0.05f;
        // Restores the recorded baseline scale over 0.05 seconds.
        iTween.ScaleTo(scoreTextMesh.gameObject, scoreTextMeshOriginalScale, timeItTakesToResetScore);
    }
}
