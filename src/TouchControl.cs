/*
 * Turns touches on on-screen GUI buttons into per-frame input flags for moving, firing and
 * jumping. Start places the buttons relative to the GUI camera's bottom corners. Update clears
 * every flag, raycasts each touch from that camera and sets the flag of the button hit. A new jump
 * touch gives a small jump, holding past 0.15 s gives one full jump, and lifting the finger sets
 * shouldStopJump.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour
{
	public GameObject guiLeft;
	public GameObject guiRight;
	public GameObject guiShoot;
	public GameObject guiJump;
	
	public float moveSpeed = 5f;
	public float jumpForce = 50f;
	public float maxJumpVelocity = 2f;

	private Camera guiCamera;
	private float jumpTouchButtonStartTime;

	/// <summary>
	/// Update clears these flags first, so each is true only in a frame where a touch hits its
	/// button. shouldStopJump is not cleared and persists until the next jump touch begins.
	/// </summary>
	public bool moveLeft, moveRight, doJump, doSmallJump, isFiring;
	
	public bool shouldStopJump;
	
	private Vector3 bottomLeftPosition, bottomRightPosition;
	
	private void Start()
	{
		guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();
		Util.FitAspectRatio(14, 10, guiCamera);

		jumpTouchButtonStartTime = Time.time;
		
		bottomLeftPosition = guiCamera.ScreenToWorldPoint(new Vector3(0, 0, 0f));
		bottomRightPosition = guiCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0f));

		// Offsets are in world units. With padding 3.5, the left button sits 3.5 right of and
		// above the bottom-left corner, and the right button sits 10.5 right of it.
		float padding = 3.5f;
		
		if (guiLeft)
		{
			guiLeft.transform.position = new Vector3(bottomLeftPosition.x + padding,
				bottomLeftPosition.y + padding, 1.0f);
		}
		 
		if (guiRight)
		{
			guiRight.transform.position = new Vector3(bottomLeftPosition.x + padding * 3,
				bottomLeftPosition.y + padding, 1.0f);
		}
		
		if (guiJump)
		{
			guiJump.transform.position = new Vector3(bottomRightPosition.x - padding,
				bottomRightPosition.y + padding, 1.0f);
			// The world z was set to 1 above, and this step then forces the local z to 0 relative
			// to the parent.
			guiJump.transform.localPosition = new Vector3(guiJump.transform.localPosition.x, 
				guiJump.transform.localPosition.y, 0f);
		}
		
		if (guiShoot)
		{
			guiShoot.transform.position = new Vector3(bottomLeftPosition.x + padding, 
				bottomLeftPosition.y + padding, 1.0f);
			guiShoot.transform.localPosition = new Vector3(guiShoot.transform.localPosition.x, 
				guiShoot.transform.localPosition.y, 0f);
		}		
	}
	
	public void Show(bool shouldShow)
	{
		gameObject.SetActive(shouldShow);
	}
	
	public void ShowFireButton(bool shouldShow)
	{
	}
	
	private void Update()
	{
		moveLeft = moveRight = doJump = doSmallJump = isFiring = false;
		
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				Ray ray = guiCamera.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit))
				{
					Debug.Log ("touched "+hit.collider.gameObject.name);
					
					if (hit.collider.gameObject == guiLeft)
					{
						moveLeft = true;
					}
					
					if (hit.collider.gameObject == guiRight)
					{
						moveRight = true;
					}
					
					if (hit.collider.gameObject == guiShoot)
					{
						isFiring = true;
					}
					
					if (hit.collider.gameObject == guiJump)
					{
						// Example: a touch that begins at 2.0 s sets the start time there. A Moved
						// or Stationary frame at 2.2 s gives a delta of 0.2, which is over 0.15,
						// so doJump fires.
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary ||
								touch.phase == TouchPhase.Moved)
						{
							float jumpTouchButtonTimeDelta = Time.time - jumpTouchButtonStartTime;
							// A hold over 0.15 s is a full jump. The start time is then pushed far
							// ahead, so the delta goes negative and this branch cannot fire again
							// until a new touch begins.
							if (jumpTouchButtonTimeDelta > 0.15)
							{
								doJump = true;
								jumpTouchButtonStartTime = Time.time + 3.6e6f;
							}
						}

						if (touch.phase == TouchPhase.Ended)
						{
							shouldStopJump = true;
						}

						if (touch.phase == TouchPhase.Began)
						{
							shouldStopJump = false;
							doSmallJump = true;
							jumpTouchButtonStartTime = Time.time;							
						}
					}
				}
			}
		}
		
		// Mouse clicks only log the object under the cursor, raycasting from Camera.main rather
		// than the GUI camera.
		if (Input.GetMouseButtonDown(0))
		{
			Debug.Log("Input.GetMouseButtonDown(0)=" + Input.GetMouseButtonDown(0));

		    Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				Debug.Log ("moude down on "+hit.collider.gameObject.name);
			}
		}
	}
}
