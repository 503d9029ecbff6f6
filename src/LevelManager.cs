using UnityEngine;

/// <summary>
/// Level progress and choices, all kept in PlayerPrefs: current level, card set, unlocks, best
/// times, wins and plays, tutorial flag and total score.
/// </summary>
public static class LevelManager
{
	public static int numberOfLevels = 20;
	public static bool doQuickGame = false;
	public static bool hasSkippedRightToTheGameScreen = false;

	// The current level is also the last one played.
	public static int levelNo
	{
		get { return PlayerPrefs.GetInt("lastPlayedLevelNumber", 1); }
		set { PlayerPrefs.SetInt("lastPlayedLevelNumber", value); }
	}

	public static string cardSetName
	{
		get { return PlayerPrefs.GetString("selectedCardSetName", string.Empty); }
		set { PlayerPrefs.SetString("selectedCardSetName", value); }
	}

	// On unless turned off, as the card-set screen reads it.
	public static bool shouldDoRandomAlgorithm
	{
		get { return PlayerPrefs.GetInt("shouldDoRandomAlgorithm", 1) == 1; }
		set { PlayerPrefs.SetInt("shouldDoRandomAlgorithm", value ? 1 : 0); }
	}

	// The board of the chosen level, loaded once a card set is picked.
	public static string boardName
	{
		get { return GetGameSceneName(levelNo); }
	}

	public static string GetGameSceneName(int level)
	{
		return "Level" + level;
	}

	public static int GetLastPlayedLevelNumber()
	{
		return levelNo;
	}

	public static int GetLastUnlockedLevelNumber()
	{
		return PlayerPrefs.GetInt("lastUnlockedLevelNumber", 1);
	}

	// -1 while no level has been unlocked beyond the first.
	public static int GetLastNewlyUnlockedLevelNumber()
	{
		return PlayerPrefs.GetInt("lastNewlyUnlockedLevelNumber", -1);
	}

	public static bool IsUnlocked(int level)
	{
		return level <= 1 || PlayerPrefs.GetInt("levelUnlocked_" + level, 0) == 1;
	}

	public static void SetUnlocked(int level)
	{
		Debug.Log("LevelManager::SetUnlocked " + level);
		if (!IsUnlocked(level))
		{
			PlayerPrefs.SetInt("lastNewlyUnlockedLevelNumber", level);
		}
		PlayerPrefs.SetInt("levelUnlocked_" + level, 1);
		if (level > GetLastUnlockedLevelNumber())
		{
			PlayerPrefs.SetInt("lastUnlockedLevelNumber", level);
		}
	}

	public static int GetBestTimeMiliseconds(int level)
	{
		return PlayerPrefs.GetInt("bestTimeMiliseconds_" + level, 0);
	}

	public static int GetNumberOfWins(int difficultyLevel)
	{
		return PlayerPrefs.GetInt("numberOfWins_" + difficultyLevel, 0);
	}

	public static int GetNumberOfGamesPlayed(int difficultyLevel)
	{
		return PlayerPrefs.GetInt("numberOfGamesPlayed_" + difficultyLevel, 0);
	}

	public static bool GetHasPlayerTutorial()
	{
		return PlayerPrefs.GetInt("hasPlayedTutorial", 0) == 1;
	}

	public static int GetTotalScore()
	{
		return PlayerPrefs.GetInt("totalScore", 0);
	}

	/// <summary>
	/// Forgets all progress (unlocks, times, wins, plays, scores, tutorial); settings are kept.
	/// </summary>
	public static void ResetStats()
	{
		Debug.Log("LevelManager::ResetStats");
		for (int i = 0; i <= numberOfLevels; i++)
		{
			PlayerPrefs.DeleteKey("levelUnlocked_" + i);
			PlayerPrefs.DeleteKey("bestTimeMiliseconds_" + i);
			PlayerPrefs.DeleteKey("numberOfWins_" + i);
			PlayerPrefs.DeleteKey("numberOfGamesPlayed_" + i);
		}
		PlayerPrefs.DeleteKey("lastUnlockedLevelNumber");
		PlayerPrefs.DeleteKey("lastNewlyUnlockedLevelNumber");
		PlayerPrefs.DeleteKey("lastPlayedLevelNumber");
		PlayerPrefs.DeleteKey("hasPlayedTutorial");
		PlayerPrefs.DeleteKey("totalScore");
		PlayerPrefs.DeleteKey("bestScore");
	}
}
