using UnityEngine;

/// <summary>
/// Game-wide settings: frame rate, debug mode and the vibration setting kept in PlayerPrefs.
/// </summary>
public static class LManager
{
	public static int targetFrameRate = 60;
	public static bool DEBUG_MODE = false;

	public static bool GetEnableVibration()
	{
		return PlayerPrefs.GetInt("enableVibration", 1) == 1;
	}

	public static void SetEnableVibration(bool shouldEnable)
	{
		Debug.Log("LManager::SetEnableVibration " + shouldEnable);
		PlayerPrefs.SetInt("enableVibration", shouldEnable ? 1 : 0);
	}
}
