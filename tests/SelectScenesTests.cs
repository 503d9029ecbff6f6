/*
 * Checks the level select and card-set select screens against saved progress. StartWith starts a
 * scene, writes PlayerPrefs and then loads the same scene again, so the second load reads the
 * written values. PlaneX reads the page plane's x, where each page sits 16 units left of the last.
 */
using UnityEngine;
using Xunit;

/// <summary>Level select and card-set select, driven through the typed commands.</summary>
public class SelectScenesTests : EngineTest
{
  /// <summary>Starts a scene, sets the saved progress, then reaches the scene again as the game does.</summary>
  static void StartWith(string scene, params (string key, int value)[] prefs)
  {
    Commands.Start(scene);
    foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value);
    Application.LoadLevel(scene);
    Host.RunSeconds(1f);
  }

  static float PlaneX() { return GameObject.Find("ScrollingPlane").transform.position.x; }

  [Fact]
  public void LevelButtonsShowProgressPageAndUnlockAfterSixteenClicks()
  {
    // 83500 milliseconds shows as 1:23 on level 1. Level 2 shows no lock, while level 5 still
    // shows its lock.
    StartWith("LevelSelectScene", ("bestTimeMiliseconds_1", 83500), ("levelUnlocked_2", 1));
    Transform one = GameObject.Find("1").transform;
    Assert.Equal("1:23", Commands.TextOf(one.Find("TimeText").gameObject));
    Assert.False(one.Find("Stars/1").gameObject.activeSelf);
    Assert.False(GameObject.Find("2").transform.Find("LockIcon").gameObject.activeSelf);
    Assert.True(GameObject.Find("5").transform.Find("LockIcon").gameObject.activeSelf);

    // Next and LeftArrow each move one page of 16 units, and a drag of -5 settles on the next page
    // after half a second.
    Commands.Execute("click NextButton");
    Commands.Execute("wait 0.5");
    Assert.Equal(-16f, PlaneX(), 2);
    Assert.NotNull(GameObject.Find("PreviousButton"));
    Commands.Execute("key LeftArrow");
    Assert.Equal(0f, PlaneX(), 2);
    Commands.Execute("drag ScrollingPlane -5");
    Commands.Execute("wait 0.5");
    Assert.Equal(-16f, PlaneX(), 2);
    // While the cant-play dialog shows, a click on the plane leaves it in place; OK dismisses the
    // dialog.
    Object.FindObjectOfType<CantPlayLevelDialogController>().Show(true, false);
    Commands.Execute("click ScrollingPlane");
    Assert.Equal(-16f, PlaneX(), 2);
    Commands.Execute("click OkButton");

    // The first 15 clicks on the locked level 12 stay on the select scene. The 16th opens the
    // card-set screen, sets levelNo and lastUnlockedLevelNumber to 12, and unlocks levels 1 to 12
    // but not 13.
    for (int i = 0; i < 15; i++) Commands.Execute("click 12");
    Assert.Equal("LevelSelectScene", Application.loadedLevelName);
    Commands.Execute("click 12");
    Assert.Equal("TileSelectScreen", Application.loadedLevelName);
    Assert.Equal(12, LevelManager.levelNo);
    Assert.Equal(12, PlayerPrefs.GetInt("lastUnlockedLevelNumber"));
    for (int level = 1; level <= 12; level++) Assert.True(LevelManager.IsUnlocked(level));
    Assert.False(LevelManager.IsUnlocked(13));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void LockedLevelShowsTheCantPlayDialogUntilOk()
  {
    StartWith("LevelSelectScene");
    Commands.Execute("click 3");
    Assert.Equal(0f, GameObject.Find("CantPlayLevelDialog").transform.position.x, 2);
    Commands.Execute("click OkButton");
    Assert.Null(GameObject.Find("CantPlayLevelDialog"));
    Assert.Equal("LevelSelectScene", Application.loadedLevelName);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void CardSetChoiceLoadsTheBoardWithToggleAndWinRateShown()
  {
    // 2 wins in 3 games shows as 67%, and a shouldDoRandomAlgorithm of 0 shows the toggle's Off
    // child.
    StartWith("TileSelectScreen", ("lastPlayedLevelNumber", 3), ("numberOfWins_3", 2), ("numberOfGamesPlayed_3", 3), ("shouldDoRandomAlgorithm", 0));
    Assert.Equal("WIN RATE:67%", Commands.TextOf(GameObject.Find("WinRate/PercentText")));
    Assert.Equal("3 PLAYS", Commands.TextOf(GameObject.Find("WinRate/RatioText")));
    Assert.NotNull(GameObject.Find("RandomToggle/Off"));
    Assert.Null(GameObject.Find("RandomToggle/On"));

    // Choosing a set records its name and loads the last played level, 3, through the loading
    // scene.
    Commands.Execute("click Animals");
    Assert.True(Printed("[scene] LoadingScene"));
    Assert.Equal("Level3", LoadingScreenController.nextSceneName);
    Assert.Equal("Animals", LevelManager.cardSetName);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void TitleLevelSelectFocusesAndUnlocksTheNewlyUnlockedLevel()
  {
    // Newly unlocked level 12 plays the unlock sound on the title. Challenges opens on the second
    // page, at x -16, with level 12 unlocked.
    StartWith("TitleScene", ("levelUnlocked_12", 1), ("lastNewlyUnlockedLevelNumber", 12), ("lastPlayedLevelNumber", 12));
    Assert.True(Printed("[sound] unlockSound"));
    Commands.Execute("click ChallengesButton");
    Assert.Equal(-16f, GameObject.Find("WorldScrollingPlane").transform.localPosition.x, 2);
    Assert.False(GameObject.Find("12").GetComponent<LevelButton>().isLocked);
    Assert.Empty(Host.errors);
  }
}
