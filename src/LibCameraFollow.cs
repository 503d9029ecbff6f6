using UnityEngine;

/// <summary>
/// Follows the Runner, offset from it, and keeps the view inside the bounds and short of the goal.
/// </summary>
public class LibCameraFollow : MonoBehaviour
{
    public float xMargin = 1f;		// Distance in the x axis the player can move before the camera follows.
    public float yMargin = 1f;		// Distance in the y axis the player can move before the camera follows.

    public float xSmooth = 8f;		// How smoothly the camera catches up with it's target movement in the x axis.
    public float ySmooth = 8f;		// How smoothly the camera catches up with it's target movement in the y axis.

    public GameObject goalObject;
    public float goalWidth;
    public Vector2 maxXAndY;		// The maximum x and y coordinates the camera can have.
    public Vector2 minXAndY;

    public GameObject bounds;

    private Transform player;

    private Vector3 topLeftPosition;
    private Vector3 bottomRightPosition;

    private BoxCollider2D boundsCollider;
    private float boundsWidth;
    private float boundsHeight;

    private float minX;
    private float maxX;
    private float minY;
    private float maxY;

    private float halfScreenWidthInWorldUnit;
    private float halfScreenHeightInWorldUnit;


    private float offsetX;
    private float offsetY;

    private Camera myCamera;

    private bool DEBUG = false;


    private void Awake()
    {

    }



    private void Start()						// At the start of the game..
    {
        if (GameObject.Find("Runner"))
        {
            player = GameObject.Find("Runner").transform;
            // The starting camera-to-runner offset, lowered by 2 more on y, is added back after
            // clamping in TrackPlayer.
            offsetX = transform.position.x - player.position.x;
            offsetY = transform.position.y - player.position.y;
            offsetY += -2;
        }

        if (!goalObject)
        {
            goalObject = GameObject.Find("TerrainGoal");
        }

        myCamera = this.GetComponent<Camera>();

        bounds = GameObject.Find("GameBgrBounds");

        // goalObject must exist and carry a 3D Collider, since its width feeds the x clamp.
        goalWidth = goalObject.GetComponent<Collider>().bounds.size.x;
    }


    private bool CheckXMargin()					// A bool that returns true if the player is outside the x margin.
    {
        if (!player)
        {
            return false;
        }

        // Returns the distance between the camera and the player in the x axis.
        return Mathf.Abs(transform.position.x - player.position.x) > xMargin;
    }


    private bool CheckYMargin()					// A bool that returns true if the player is outside the y margin.
    {
        if (!player)
        {
            return false;
        }

        // Returns the distance between the camera and the player in the y axis.
        return Mathf.Abs(transform.position.y - player.position.y) > yMargin;
    }

    /// <summary>
    /// Running in FixedUpdate keeps the camera in step with physics movement.
    /// </summary>
    private void FixedUpdate()					// Update is called once per frame.
    {
        TrackPlayer();
    }

    public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition, float z)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);
        // This projects a screen point onto the plane at the given z. TrackPlayer uses z 0.
        Plane xy = new Plane(Vector3.forward, new Vector3(0, 0, z));
        float distance;
        xy.Raycast(ray, out distance);
        return ray.GetPoint(distance);
    }


    private void TrackPlayer()					// A function that tracks the player under certain conditions.
    {
        if (!player)
        {
            return;
        }

        topLeftPosition = GetWorldPositionOnPlane(new Vector3(0, 0, 0), 0);
        bottomRightPosition = GetWorldPositionOnPlane(new Vector3(Screen.width, Screen.height, 0), 0);
        // If the screen spans 20 units at z 0, the half width is 10.
        halfScreenWidthInWorldUnit = (bottomRightPosition.x - topLeftPosition.x) / 2;
        halfScreenHeightInWorldUnit = (bottomRightPosition.y - topLeftPosition.y) / 2;

        if (!bounds)
        {
            bounds = GameObject.Find("Bounds");
        }

        // If no bounds object exists, the limits keep their last values, which are 0 until one is
        // found.
        if (bounds)
        {
            boundsCollider = bounds.GetComponent<BoxCollider2D>();
            // The size is scaled by localScale. A size of 40 at scale 2 centred on 0 gives -40 to
            // 40.
            boundsWidth = boundsCollider.size.x * bounds.transform.localScale.x;
            minX = boundsCollider.transform.position.x - boundsWidth / 2;
            maxX = boundsCollider.transform.position.x + boundsWidth / 2;

            boundsHeight = boundsCollider.size.y * bounds.transform.localScale.y;
            minY = boundsCollider.transform.position.y - boundsHeight / 2;
            maxY = boundsCollider.transform.position.y + boundsHeight / 2;

        }

        float targetX = transform.position.x;
        float targetY = transform.position.y;

        targetX = player.position.x;
        targetY = player.position.y;

        if (DEBUG)
        {
            Debug.Log("boundsCollider.transform.position.x=" + boundsCollider.transform.position.x);
            Debug.Log("boundsCollider.size.x=" + boundsCollider.size.x + " boundsWidth=" + boundsWidth);
            Debug.Log("minX=" + minX + " transform.position=" + transform.position + " targetX=" + targetX + " Screen.width=" + Screen.width);
            Debug.Log("topLeftPosition=" + topLeftPosition + " bottomRightPosition=" + bottomRightPosition);
        }

        if ((targetX - halfScreenWidthInWorldUnit) < minX)
        {
            targetX = minX + halfScreenWidthInWorldUnit;
        }


        // This keeps targetX <= maxX - (2 * half - offsetX). With maxX 40, half 10 and offsetX 3,
        // that is 23. It runs after the left clamp, so when the bounds are narrower than the
        // screen, this limit wins.
        if ((targetX + (halfScreenWidthInWorldUnit * 2 - offsetX)) > maxX)
        {
            targetX = maxX - (halfScreenWidthInWorldUnit * 2 - offsetX);
        }


        // This keeps targetX <= goalX - (1.5 * half - goalWidth). With goal at 50, half 10 and
        // width 2, that is 37. It runs last, so the goal limit overrides the bounds.
        if ((targetX + (halfScreenWidthInWorldUnit * 1.5f - goalWidth)) > goalObject.transform.position.x)
        {
            targetX = goalObject.transform.position.x - (halfScreenWidthInWorldUnit * 1.5f - goalWidth);
        }

        if (DEBUG)
        {
            Debug.Log("halfScreenHeightInWorldUnit=" + halfScreenHeightInWorldUnit + " boundsCollider.transform.position.y=" + boundsCollider.transform.position.x);
            Debug.Log("boundsCollider.size.y=" + boundsCollider.size.x + " boundsHeight=" + boundsWidth);
            Debug.Log("maxY=" + maxY + " minY=" + minY + " transform.position=" + transform.position + " targetX=" + targetX + " Screen.height=" + Screen.height);
            Debug.Log("topLeftPosition=" + topLeftPosition + " bottomRightPosition=" + bottomRightPosition);
        }

        if ((targetY - halfScreenHeightInWorldUnit) < minY)
        {
            targetY = minY + halfScreenHeightInWorldUnit;
        }


        // This runs after the bottom clamp, so when the bounds are shorter than the screen, the
        // top limit wins.
        if ((targetY + halfScreenHeightInWorldUnit) > maxY)
        {
            targetY = maxY - halfScreenHeightInWorldUnit;
        }

        // Set the camera's position to the target position with the same z component.
        transform.position = new Vector3(targetX + offsetX, targetY + offsetY, transform.position.z);
    }
}
