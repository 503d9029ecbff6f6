/*
 * Drives the end-of-level dialog directly. Results loads a level scene, sets LevelManager.levelNo
 * and shows the dialog, and each test then calls StartCounting or StartCountingTime and advances
 * simulated time to watch the count, stars, texts and buttons. Part looks a child up by path, and
 * GameObject.Find returns null for inactive objects, so a truth check on Part reads as shown or
 * hidden.
 */
using UnityEngine;
using Xunit;

/// <summary>The level results dialog in the game scene: score mode, failing, time mode and the buttons.</summary>
public class ResultsDialogTests : EngineTest
{
  /// <summary>
  /// Per-star messages; with two stars earned the test expects the second one, Great.
  /// </summary>
  static readonly string[] messages = { "Good", "Great", "Perfect" };

  /// <summary>Level N's game scene with its results dialog shown, as the game shows it at the level's end.</summary>
  static EndLevelDialogController Results(int level)
  {
    // These static flags persist across tests, so they are reset before the level loads.
    GameEventManager.monoStartedEventObjectsToWaitFor = null;
    GameEventManager.RemoveAllDelegates();
    GenericDialogController.isDialogVisible = false;
    Util.SetTouchDetected(false);
    Commands.Start("Level" + level);
    LevelManager.levelNo = level;
    EndLevelDialogController dialog = Object.FindObjectOfType<EndLevelDialogController>();
    dialog.Show(true, false);
    return dialog;
  }

  static GameObject Part(string name) { return GameObject.Find("EndLevelDialog/" + name); }

  static string Text(string name) { return Commands.TextOf(Part(name)); }

  [Fact]
  public void ResultsShowStarsScoreAndBestThenContinueLoadsTheNextLevel()
  {
    // Here 25 ends up as the score and 40 as the best. After five seconds two stars show with
    // their sounds, and level 4 is unlocked.
    Results(3).StartCounting(25, 40, 0, 2, messages);
    Host.RunSeconds(5f);
    Assert.True(Part("Star1") && Part("Star2") && !Part("Star3"));
    Assert.True(Printed("[sound] starSound2") && !Printed("[sound] starSound3"));
    Assert.Equal(new[] { "Great", "25", "BEST: 40" }, new[] { Text("MessageText"), Text("ScoreText"), Text("BestScoreText") });
    Assert.True(LevelManager.IsUnlocked(4));
    // Continue goes through LoadingScene to Level4 and advances levelNo to 4.
    Commands.Execute("click ContinueButton");
    Assert.Equal("Level4", LoadingScreenController.nextSceneName);
    Assert.True(Printed("[scene] LoadingScene") && Printed("[scene] Level4"));
    Assert.Equal(4, LevelManager.levelNo);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void StarsFollowTheScoreAndButtonsWaitForTheCountThenQuitGoesToTheTitle()
  {
    EndLevelDialogController dialog = Results(3);
    // The caller's three stars give way to the score's: 12 points earn one.
    dialog.StartCounting(12, 0, 0, 3, messages);
    // Half a second in, one star and Good show. A second later the count is still between 1 and
    // 11, with no second star.
    Host.RunSeconds(0.5f);
    Assert.True(Part("Star1") && !Part("Star2") && Text("MessageText") == "Good");
    Host.RunSeconds(1f);
    Assert.False(Part("Star2") || Printed("[sound] starSound2"));
    int counted = int.Parse(Text("ScoreText"));
    Assert.InRange(counted, 1, 11);
    // A click while the count runs does nothing, with no sound and no load. Once the count reaches
    // 12, the ding plays and the win buttons show.
    dialog.HandleButtonClick(dialog.mContinueButton.GetComponent<GenericButton>());
    Assert.False(Printed("[sound] buttonClickSound") || Printed("Loading Level"));
    Host.RunSeconds(1.5f);
    Assert.Equal("12", Text("ScoreText"));
    Assert.True(Printed("[sound] winEndDingSound") && Part("QuitButton") && !Part("RestartButton"));
    Commands.Execute("click EndLevelDialog/QuitButton");
    Assert.Equal("TitleScene", LoadingScreenController.nextSceneName);
    Assert.True(Printed("[scene] LoadingScene") && Printed("[scene] TitleScene"));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void BelowTheMinimumShowsTheLoseMessageAndFailButtonsAndRetryReloadsTheLevel()
  {
    // A score of 5 falls below the minimum. GAME OVER shows at once, and after two seconds the
    // fail message and fail buttons show, with no stars, no ding and no unlock.
    Results(3).StartCounting(5, 40, 0, 0, new string[0]);
    Assert.Equal("GAME OVER", Text("YouWinText"));
    Host.RunSeconds(2f);
    Assert.Equal("Not enough points. Try again!", Text("MessageText"));
    Assert.True(Part("RestartAfterFailButton") && Part("QuitAfterFailButton") && !Part("ContinueButton") && !Part("QuitButton"));
    Assert.False(Part("Star1") || Printed("[sound] starSound1") || Printed("[sound] winEndDingSound"));
    Assert.False(LevelManager.IsUnlocked(4));
    // Enter presses the focused retry button, not the hidden continue button.
    Commands.Execute("key Return");
    // Level3 is printed twice, once by Results and once by the retry reload.
    Assert.Equal(2, Host.output.FindAll(l => l == "[scene] Level3").Count);
    Assert.Equal(3, LevelManager.levelNo);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void TimeModeCountsTheTimeShowsRecordsAndMovesAndTheLastLevelLeadsToTheGameWonScene()
  {
    // Level 20 leads straight to the game won scene, skipping the loading scene.
    EndLevelDialogController dialog = Results(20);
    dialog.numberOfMoves = 12;
    dialog.previousBestNumberOfMoves = 15;
    // 75 seconds against a best of 90 is still counting after one second. By 3.5 seconds it reads
    // 1:15, and both record messages show because 75 is under 90 and 12 is under 15.
    dialog.StartCountingTime(75f, 90f);
    Host.RunSeconds(1f);
    Assert.True(Text("TimeText") != "1:15" && !Part("ContinueButton") && Text("ScoreText") == "");
    Host.RunSeconds(2.5f);
    Assert.Equal(new[] { "1:15", "PREVIOUS BEST: 1:30", "12 MOVES", "PREVIOUS BEST: 15" },
      new[] { Text("TimeText"), Text("BestTimeText"), Text("NumberOfMovesText"), Text("BestNumberOfMovesText") });
    Assert.True(Part("NewHighScoreMessage") && Part("NewBestNumerOfMovesMessage") && Part("QuitButton"));

    // A first run under a minute: no records to show, counted in a quarter second.
    dialog.previousBestNumberOfMoves = 0;
    // Shown again on the same dialog; a previous best of zero time and zero moves leaves the best
    // lines empty and shows no record messages.
    dialog.Show(true, false);
    dialog.StartCountingTime(45f, 0f);
    Host.RunSeconds(0.75f);
    Assert.Equal(new[] { "0:45", "", "" }, new[] { Text("TimeText"), Text("BestTimeText"), Text("BestNumberOfMovesText") });
    Assert.False(Part("NewHighScoreMessage") || Part("NewBestNumerOfMovesMessage"));
    Commands.Execute("click ContinueButton");
    Assert.True(Printed("[scene] GameWonScene") && !Printed("[scene] LoadingScene"));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void TimeModeOnAPanelWithoutItsCounterOrNewBestMessagesStillShowsTheButtons()
  {
    EndLevelDialogController dialog = Results(3);
    // With the counter and record messages set to null, the dialog still writes the final time and
    // moves and shows both buttons within half a second, with no errors.
    dialog.timeCountingText = null;
    dialog.newHighScoreMessage = null;
    dialog.newBestNumberOfMovesMessage = null;
    dialog.numberOfMoves = 12;
    dialog.previousBestNumberOfMoves = 15;
    dialog.StartCountingTime(75f, 90f);
    Host.RunSeconds(0.5f);
    Assert.Equal(new[] { "1:15", "12 MOVES" }, new[] { Text("TimeText"), Text("NumberOfMovesText") });
    Assert.True(Part("ContinueButton") && Part("QuitButton"));
    Assert.Empty(Host.errors);
  }
}
