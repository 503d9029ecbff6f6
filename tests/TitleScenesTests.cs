/*
 * Covers the boot and loading scenes and the title scene's boards and dialogs. Running reads a
 * dialog Animator's Running flag, and Active and X look objects up by name, which finds only
 * active objects. OpenAndClose and Answer wrap the show-then-dismiss checks that several tests
 * share.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Boot and loading scenes; the title's boards and exit, options, help pages and UIEvents dialogs.</summary>
public class TitleScenesTests : EngineTest
{
  /// <summary>
  /// Answer calls this after closing, so these dialogs stay active when dismissed and only their
  /// Running flag changes.
  /// </summary>
  static bool Running(string dialog) { return GameObject.Find(dialog).GetComponent<Animator>().GetBool("Running"); }

  static bool Active(string name) { return GameObject.Find(name) != null; }

  static float X(string name) { return GameObject.Find(name).transform.position.x; }

  [Fact]
  public void BootAndLoadingScenesLoadTheirNextScene()
  {
    // After 29 steps the boot scene is still loaded; on the 30th the title loads with its sound
    // manager.
    Scenes.RegisterAll();
    Host.LoadScene("FirstScene");
    Host.Step(29);
    Assert.Equal("FirstScene", Application.loadedLevelName);
    Host.Step();
    Assert.Equal("TitleScene", Application.loadedLevelName);
    Assert.NotNull(SoundFxManager.GetInstance());
    Assert.Empty(Host.errors);

    // The loading scene goes to whatever nextSceneName holds, while the level-selector loading
    // scene always goes to LevelSelectScene.
    LoadingScreenController.nextSceneName = "TitleScene";
    Commands.Start("LoadingScene");
    Assert.Equal("TitleScene", Application.loadedLevelName);
    Commands.Start("LoadingLevelSelectorScene");
    Assert.Equal("LevelSelectScene", Application.loadedLevelName);
    Assert.Empty(Host.errors);
  }

  /// <summary>Opens a board with a click and closes it with another command.</summary>
  static void OpenAndClose(string open, string board, string close)
  {
    Commands.Execute("click " + open);
    Assert.True(Active(board));
    Commands.Execute(close);
    Assert.False(Active(board));
  }

  /// <summary>Opens a UIEvents dialog with a command, checks that it shows, and answers with one of its buttons.</summary>
  static void Answer(string open, string dialog, string button)
  {
    Commands.Execute(open);
    Assert.True(Running(dialog));
    Commands.Execute("click " + dialog + "/" + button);
    Assert.False(Running(dialog));
  }

  [Fact]
  public void TitleBoardsOpenAndCloseAndExitIsConfirmed()
  {
    Commands.Start("TitleScene");
    // Options hides the title board, and Escape closes options that were opened from the button.
    OptionsBoardController options = Object.FindObjectOfType<OptionsBoardController>();
    Commands.Execute("click OptionsIcon");
    Assert.True(options.IsVisible());
    Assert.False(Active("TitleBoard"));
    Commands.Execute("click CloseOptionsDialogButton");
    Assert.False(options.IsVisible());
    Commands.Execute("click OptionsButton");
    Commands.Execute("key Escape");
    Assert.False(options.IsVisible());
    OpenAndClose("HelpButton", "HelpBoard", "key Escape");
    OpenAndClose("ChallengesButton", "LevelSelectBoard", "click HomeButton");
    OpenAndClose("InfoIcon", "InfoBoard", "click HomeButton");
    Assert.Equal(0f, GameObject.Find("TitleBoard").transform.position.y, 2);

    // On the bare title, Escape asks to exit. No keeps the game running, and Yes from the quit
    // icon sets Host.quitRequested.
    Answer("key Escape", "ExitConfirmDialog", "NoButton");
    Assert.False(Host.quitRequested);
    Answer("click QuitIcon", "ExitConfirmDialog", "YesButton");
    Assert.True(Host.quitRequested);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void TitleBoardLaysOutItsSocialButtonsWithoutAQuitOrHelpIcon()
  {
    // Builds a minimal title with a camera, three planes with colliders and a TwitterButton,
    // adding the board controller last so its setup finds them.
    Make<SoundFxManager>("SoundFxManager");
    GameObject twitter = null;
    Host.Build(() =>
    {
      new GameObject("GUICamera", typeof(Camera)).GetComponent<Camera>().orthographic = true;
      foreach (string name in new[] { "TitlePlane", "ButtonsPlane", "BottomPlane" }) new GameObject(name, typeof(BoxCollider));
      twitter = new GameObject("TwitterButton", typeof(BoxCollider));
      new GameObject("TitleBoard").AddComponent<TitleBoardController>();
    });
    Host.RunSeconds(0.5f);
    // After the width changes to 800 and half a second passes, the test expects TwitterButton to
    // be inactive.
    Screen.width = 800;
    Host.RunSeconds(0.5f);
    Assert.False(twitter.activeSelf);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void OptionsShowSavedSettingsAndResetClearsProgress()
  {
    // The temp file holds the saved settings before the scene starts, and finally deletes it.
    PlayerPrefs.file = Path.GetTempFileName();
    try
    {
      PlayerPrefs.SetInt("enableVibration", 0);
      PlayerPrefs.SetFloat("soundVolume", 0.4f);
      PlayerPrefs.SetFloat("musicVolume", 0.25f);
      PlayerPrefs.SetInt("levelUnlocked_2", 1);
      PlayerPrefs.SetInt("totalScore", 900);
      Commands.Start("TitleScene");
      Commands.Execute("click OptionsIcon");
      Assert.True(Active("VibrationButton/Off"));
      // Saved volumes of 0.4 and 0.25 show as slider values 40 and 25.
      Assert.Equal(40f, GameObject.Find("SoundVolume").GetComponent<SliderBar>().value);
      Assert.Equal(25f, GameObject.Find("MusicVolume").GetComponent<SliderBar>().value);
      Commands.Execute("click VibrationButton");
      Assert.True(LManager.GetEnableVibration());

      Answer("click ResetGameButton", "ResetGameConfirmDialog", "NoButton");
      Assert.True(LevelManager.IsUnlocked(2));
      // No keeps progress. Yes relocks level 2 and deletes totalScore but keeps soundVolume.
      Answer("click ResetGameButton", "ResetGameConfirmDialog", "YesButton");
      Assert.False(LevelManager.IsUnlocked(2));
      Assert.False(PlayerPrefs.HasKey("totalScore"));
      Assert.Equal(0.4f, PlayerPrefs.GetFloat("soundVolume"));
      Commands.Execute("click CloseOptionsDialogButton");
      Commands.Execute("click ChallengesButton");
      Assert.True(Active("2/LockIcon"));
      // Clicking the relocked level 2 leaves the title scene loaded.
      Commands.Execute("click 2");
      Assert.Equal("TitleScene", Application.loadedLevelName);
      Assert.Empty(Host.errors);
    }
    finally
    {
      File.Delete(PlayerPrefs.file);
    }
  }

  [Fact]
  public void HelpBoardPagesGoForwardAndBack()
  {
    Commands.Start("TitleScene");
    Commands.Execute("click HelpButton");
    Assert.False(Active("PreviousButton"));
    // Each Next moves the help plane 16 units left. At -32 on the last page Next is gone, and
    // LeftArrow steps back without a wait.
    Commands.Execute("click NextButton");
    Commands.Execute("wait 0.5");
    Assert.Equal(-16f, X("HelpScrollingPlane"), 2);
    Commands.Execute("click NextButton");
    Commands.Execute("wait 0.5");
    Assert.Equal(-32f, X("HelpScrollingPlane"), 2);
    Assert.False(Active("NextButton"));
    Commands.Execute("click PreviousButton");
    Commands.Execute("wait 0.5");
    Assert.Equal(-16f, X("HelpScrollingPlane"), 2);
    Commands.Execute("key LeftArrow");
    Assert.Equal(0f, X("HelpScrollingPlane"), 2);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void AcknowledgementAndMessageDialogsOpenAndClose()
  {
    Commands.Start("TitleScene");
    Commands.Execute("click HelpButton");
    Commands.Execute("click AcknowledgementsButton");
    Assert.True(Running("AcknowledgementDialog"));
    // Closing help while the acknowledgement dialog runs leaves the help board up. After OK clears
    // the dialog and its flag, close works.
    Commands.Execute("click CloseHelpDialogButton");
    Assert.True(Active("HelpBoard"));
    Commands.Execute("click AcknowledgementDialog/OkButton");
    Assert.False(Running("AcknowledgementDialog"));
    Assert.False(GenericDialogController.isDialogVisible);
    Commands.Execute("click CloseHelpDialogButton");
    Assert.False(Active("HelpBoard"));

    // The message text is set at once; "wait 0" serves as Answer's opening command because the
    // dialog is already showing.
    UIEvents.instance.ShowMessageDialog("Progress saved.");
    Assert.Equal("Progress saved.", Commands.TextOf(GameObject.Find("MessageDialog/Text")));
    Answer("wait 0", "MessageDialog", "OkButton");
    Commands.Execute("click HelpDialogButton");
    Assert.True(Running("HelpDialog"));
    Commands.Execute("click BuyCharacterButton");
    Assert.True(Running("BuyCharacterDialog"));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void UIEventsLoadTheHelpAndWorldScenesAfterTheClick()
  {
    Commands.Start("TitleScene");
    // These buttons load their scenes within the click command itself, with no wait.
    Commands.Execute("click HowToPlayButton");
    Assert.Equal("HowToPlayScene", Application.loadedLevelName);
    Commands.Start("TitleScene");
    Commands.Execute("click WorldsButton");
    Assert.Equal("WorldSelectScene", Application.loadedLevelName);
    Assert.Empty(Host.errors);
  }
}
