/*
 * Drives the game scene, the standalone help scene and the game won scene through typed commands,
 * then checks state, printed output and errors. StartGame clears the static wait list, delegates
 * and dialog flag before it starts GameScene, so each test, and each restart within a test, begins
 * with no handlers from an earlier run. Most tests end by asserting that Host.errors is empty, so
 * an error logged by any scene script fails them.
 */
using UnityEngine;
using Xunit;

/// <summary>The game screen (with its in-game help), the help scene and the game won screen.</summary>
public class GameScenesTests : EngineTest
{
  /// <summary>
  /// Called twice in one test; the resets come before Commands.Start so the earlier run's handlers
  /// are gone before the new scene's scripts register their own.
  /// </summary>
  static void StartGame()
  {
    GameEventManager.monoStartedEventObjectsToWaitFor = null;
    GameEventManager.RemoveAllDelegates();
    GenericDialogController.isDialogVisible = false;
    Commands.Start("GameScene");
  }

  [Fact]
  public void GameStartsPausesAndTogglesOptionsAndShowsTheTutorialOnce()
  {
    StartGame();
    GameScreenController screen = GameScreenController.instance;
    Assert.Equal(GameEventManager.GameStatePlaying, GameEventManager.state);
    Assert.True(Printed("[sound] gameMusic (loop)") && Printed("ScreenController::ShowBannerAd"));
    // F1 and F2 act as pause and resume, and pausing freezes time through Time.timeScale.
    Commands.Execute("key F1");
    Assert.True(screen.isPaused);
    Assert.Equal(0f, Time.timeScale);
    Commands.Execute("key F2");
    Assert.False(screen.isPaused);
    Assert.Equal(1f, Time.timeScale);

    OptionsBoardController options = Object.FindObjectOfType<OptionsBoardController>();
    // Escape toggles the options board, showing it near y 0 with a popup sound. Opening it from
    // the button also pauses the game, and the close button undoes both.
    Commands.Execute("key Escape");
    Assert.True(options.IsVisible() && Printed("[sound] popupOpenSound"));
    Assert.Equal(0f, options.transform.position.y, 1);
    Commands.Execute("key Escape");
    Assert.False(options.IsVisible());
    Commands.Execute("click OptionsButton");
    Assert.True(options.IsVisible() && screen.isPaused);
    Commands.Execute("click CloseOptionsDialogButton");
    Assert.False(options.IsVisible() || screen.isPaused);

    TutorialDialogsController tutorial = Object.FindObjectOfType<TutorialDialogsController>();
    // The tutorial appears after a delay, hence the one-second run; a second request for the same
    // name shows nothing.
    screen.ShowOneTimeOnlyTutorial("Welcome");
    Host.RunSeconds(1f);
    Assert.True(tutorial.IsVisible() && screen.isPaused);
    Assert.NotNull(GameObject.Find("TutorialDialog/Welcome"));
    Commands.Execute("key Escape");
    Assert.False(tutorial.IsVisible() || options.IsVisible() || screen.isPaused);
    screen.ShowOneTimeOnlyTutorial("Welcome");
    Host.RunSeconds(1f);
    Assert.False(tutorial.IsVisible());
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void HelpBoardOpensOverTheGameClosesBackAndBackLeadsToTheTitle()
  {
    StartGame();
    Commands.Execute("click HelpButton");
    Assert.NotNull(GameObject.Find("HelpBoard(Clone)/HelpScrollingPlane/Page1"));
    // While the help board is open over the game, the GUI camera is gone and there is no
    // acknowledgements button. Closing the board brings the camera back without leaving GameScene.
    Assert.Null(GameObject.Find("GUICamera"));
    Assert.Null(GameObject.Find("HelpBoard(Clone)/AcknowledgementsButton"));
    Commands.Execute("click NextButton");
    Commands.Execute("wait 1");
    SwipingPlane pages = GameObject.Find("HelpScrollingPlane").GetComponent<SwipingPlane>();
    Assert.Equal(1, pages.currentPageIndex);
    // Each page is 16 units to the left of the one before it, so page index 1 sits at x -16.
    Assert.Equal(-16f, pages.transform.position.x, 2);
    Commands.Execute("click CloseHelpDialogButton");
    Assert.Null(GameObject.Find("HelpBoard(Clone)"));
    Assert.NotNull(GameObject.Find("GUICamera"));
    Assert.Equal("GameScene", Application.loadedLevelName);
    Assert.Empty(Host.errors);

    // Back sets the loading target to TitleScene at once; the scene itself loads after a
    // one-second wait.
    Commands.Execute("click BackButton");
    Assert.Equal("TitleScene", LoadingScreenController.nextSceneName);
    Commands.Execute("wait 1");
    Assert.Equal("TitleScene", Application.loadedLevelName);
  }

  [Fact]
  public void WinAndEveryThirdLossShowAnInterstitialAndLossesShowTheLostDialog()
  {
    StartGame();
    // A win removes the options and keypad buttons, and the interstitial call is printed between
    // 1.9 and 2.1 seconds later.
    GameEventManager.TriggerGameOverWin();
    Assert.Null(GameObject.Find("OptionsButton"));
    Assert.Null(GameObject.Find("KeypadButtons"));
    Host.RunSeconds(1.9f);
    Assert.False(Printed("ScreenController::ShowInterstitial"));
    Host.RunSeconds(0.2f);
    Assert.True(Printed("ScreenController::ShowInterstitial"));

    StartGame();
    LostLevelDialogController lost = Object.FindObjectOfType<LostLevelDialogController>();
    // Output is cleared before each loss. Only the third loss prints the interstitial call, while
    // the lost dialog shows every time.
    for (int loss = 1; loss <= 3; loss++)
    {
      Host.output.Clear();
      GameScreenController.instance.ShowGameLostScreen();
      Host.RunSeconds(2.1f);
      Assert.Equal(loss == 3, Printed("ScreenController::ShowInterstitial"));
      Assert.True(lost.IsVisible());
    }
    Assert.Equal(0f, lost.transform.position.y, 1);
    Assert.Empty(Host.errors);
    Commands.Execute("click LostLevelDialog/QuitButton");
    Assert.Equal("TitleScene", LoadingScreenController.nextSceneName);
  }

  [Fact]
  public void YesNoDialogShowsItsQuestionAndTheAnswerReachesTheGame()
  {
    StartGame();
    // The game hides the dialog at its start, so it is found among the inactive objects.
    YesNoDialogController yesNo = System.Linq.Enumerable.First(Host.LiveObjects(), go => go.name == "YesNoDialog").GetComponent<YesNoDialogController>();
    yesNo.Show(true, false, "Leave the level?");
    Host.RunSeconds(1f);
    // After one second the question is on the dialog's Text child. Yes records the answer and
    // sends the game to the title.
    Assert.Equal("Leave the level?", Commands.TextOf(GameObject.Find("YesNoDialog/Text")));
    Commands.Execute("click YesButton");
    Assert.True(yesNo.isYes);
    Assert.Equal("TitleScene", LoadingScreenController.nextSceneName);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void HelpScenePagesThroughItsItemsAndGoesBackToTheTitle()
  {
    Commands.Start("HowToPlayScene");
    // Page 1 of the help scene carries the NonTV item and not the TV one.
    Assert.NotNull(GameObject.Find("HelpScrollingPlane/Page1/NonTV"));
    Assert.Null(GameObject.Find("HelpScrollingPlane/Page1/TV"));
    Assert.Null(GameObject.Find("ThanksDialog"));
    SwipingPlane pages = GameObject.Find("HelpScrollingPlane").GetComponent<SwipingPlane>();
    Commands.Execute("click NextButton");
    Commands.Execute("wait 1");
    Assert.Equal(1, pages.currentPageIndex);
    // RightArrow moves a page at once with no wait, reaching index 2 at x -32.
    Commands.Execute("key RightArrow");
    Assert.Equal(2, pages.currentPageIndex);
    Assert.Equal(-32f, pages.transform.position.x, 2);
    Commands.Execute("click PreviousButton");
    Assert.Equal(1, pages.currentPageIndex);
    Assert.Empty(Host.errors);
    Commands.Execute("click BackButton");
    Assert.Equal("TitleScene", Application.loadedLevelName);
  }

  [Fact]
  public void GameWonScreenPlaysTheWinSoundsAndItsButtonsWork()
  {
    Commands.Start("GameWonScene");
    // The win screen plays two sounds on load. Each link button prints a [url] line, and quit sets
    // Host.quitRequested.
    Assert.True(Printed("[sound] winGameSound") && Printed("[sound] winGameSound2"));
    Commands.Execute("click TwitterIcon");
    Assert.True(Printed("[url] https://twitter.com/"));
    Commands.Execute("click FacebookIcon");
    Assert.True(Printed("[url] https://www.facebook.com/"));
    Commands.Execute("click MoreGamesButton");
    Assert.True(Printed("[url] http://talleno.com/apps/"));
    Commands.Execute("click QuitButton");
    Assert.True(Host.quitRequested);
    Assert.Empty(Host.errors);
    Commands.Start("GameWonScene");
    Commands.Execute("click BackButton");
    Assert.Equal("TitleScene", Application.loadedLevelName);
  }
}
