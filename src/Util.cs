using UnityEngine;

/// <summary>
/// Static helpers: camera fitting, device checks, child lookup and time text.
/// </summary>
public static class Util
{
	private static bool touchDetected = false;

	/// <summary>
	/// Sets the orthographic size so the camera shows at least a width by height world area
	/// around its position, e.g. 14 by 10 keeps x from -7 to 7 and y from -5 to 5 in view.
	/// </summary>
	public static void FitAspectRatio(float width, float height, Camera camera)
	{
		camera.orthographicSize = Mathf.Max(height / 2f, width / 2f / camera.aspect);
	}

	// Fire TV devices report themselves as "Amazon AFT...", Kindle tablets as "Amazon KF...".
	public static bool isTV()
	{
		return SystemInfo.deviceModel.StartsWith("Amazon AFT");
	}

	public static bool IsKindle()
	{
		return SystemInfo.deviceModel.StartsWith("Amazon KF");
	}

	public static bool IsTouchDetected()
	{
		return touchDetected;
	}

	public static void SetTouchDetected(bool isDetected)
	{
		touchDetected = isDetected;
	}

	/// <summary>
	/// Depth-first search of every child, active or not, for the first one with the given name.
	/// </summary>
	public static GameObject FindInChildren(GameObject parent, string name)
	{
		Transform t = parent.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject child = t.GetChild(i).gameObject;
			if (child.name == name)
			{
				return child;
			}
			GameObject found = FindInChildren(child, name);
			if (found)
			{
				return found;
			}
		}
		return null;
	}

	// Minutes and two-digit seconds, e.g. 83.5 gives "1:23".
	public static string GetTimeTextFromSeconds(float timeInSeconds)
	{
		int minutes = Mathf.FloorToInt(timeInSeconds / 60f);
		int seconds = Mathf.FloorToInt(timeInSeconds - minutes * 60);
		return minutes + ":" + seconds.ToString("00");
	}
}
