/*
 * Keeps the top HUD pinned to the screen edges of the GUI camera. Start, and any frame where the
 * screen size differs from the stored size, run AdjustPosition. It refits the camera, converts the
 * top screen corners to world points, and lines up the score, options button, level number and
 * health bar along the top row.
 */
using UnityEngine;
using GARRETRA;
using GARRETRA.Types;
// Handle adjusting UI for different aspect ratios, as opposed as originally designed for 3:2.

namespace GARRETRA{
public class GARRETRAAspectRatios : MonoBehaviour {
	GameObject topBar;
	public Vector3 centerTopPosition;
	internal Camera cameraObject;
	public Transform		backgroundObject;
	public Transform[] topUI;
	public Transform[] bottomUI;
	public CustomAspects[] customAspect;
	public int  lastScreenWidth;
	public int lastScreenHeight;

	void Update() {
		// AdjustPosition stores the new size, so this check runs the layout once per resize.
		if(lastScreenWidth != Screen.width || lastScreenHeight != Screen.height){
			AdjustPosition();
		}
	}

	void AdjustPosition () {
		cameraObject =  GameObject.Find("GUICamera").GetComponent<Camera>();
		lastScreenWidth = Screen.width;
		lastScreenHeight = Screen.height;
		float distFromEdge = 0.25f;
		float topSupplement =  -0.1f;
		// TV builds get a wider margin from the screen edges.
		if (Util.isTV()) {
			distFromEdge = 1.5f;
			topSupplement =  1.5f;
		}
		topSupplement = -0.8f;


		Camera cam = cameraObject;
		// Called before the conversions below, so the corner points use the camera as it stands
		// after fitting.
		Util.FitAspectRatio(14, 10, cam);
		//center top - Offscreen slightly when 16:9
		centerTopPosition = cam.ScreenToWorldPoint(new Vector3((Screen.width/2), Screen.height , 0));

		Vector3 topLeftPosition = cam.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0));
		Vector3 topRightPosition = cam.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		
		//Score
		Transform scoreStat = GameObject.Find("ScoreStat").transform;
		BoxCollider scoreCollider = scoreStat.GetComponent<BoxCollider>();
		// The midpoint minus half the collider width: corners at x -7 and 7 with width 2 give x =
		// -1.
		scoreStat.position = new Vector3((topRightPosition.x + topLeftPosition.x)/2 - scoreCollider.size.x / 2, centerTopPosition.y + topSupplement, scoreStat.position.z);
		scoreCollider.enabled = false;

		//Options Button
		Transform optionsButton = GameObject.Find("OptionsButton").transform;
		BoxCollider2D optionsCollider = optionsButton.GetComponent<BoxCollider2D>();
		// Puts the button's centre half its width plus the margin in from the left edge.
		optionsButton.position = new Vector3(topLeftPosition.x + optionsCollider.size.x / 2 + distFromEdge, centerTopPosition.y + topSupplement, optionsButton.position.z);	

		//Level number
		Transform levelNumber = GameObject.Find("LevelNumber").transform;
		BoxCollider levelCollider = levelNumber.GetComponent<BoxCollider>();
		// Mirrors the options button on the right edge.
		levelNumber.position = new Vector3(topRightPosition.x - levelCollider.size.x / 2 - distFromEdge, centerTopPosition.y + topSupplement, levelNumber.position.z);
		levelCollider.enabled = false;

		//Player Health Bar
		Transform healthBar = GameObject.Find("PlayerHealthBar").transform;
		BoxCollider healthCollider = healthBar.GetComponent<BoxCollider>();
		// Starts past the options button's full width plus the margin.
		healthBar.position = new Vector3(topLeftPosition.x + distFromEdge + optionsCollider.size.x, centerTopPosition.y+ topSupplement, healthBar.position.z);
		healthCollider.enabled = false;
	}

	public void Start () {
		AdjustPosition();
	}

	
}

}
