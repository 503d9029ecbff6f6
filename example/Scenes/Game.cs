using TMPro;
using UnityEngine;

public static partial class Scenes
{
  static GameObject gameHelpBoardPrefab;

  static readonly string[][] helpPageTexts =
  {
    new[] { "Finish a level to unlock the next one.", "Finish a level to unlock the next one." },
    new[] { "Tap to play. Score more to earn up to three stars.", "Press OK to play. Score more to earn up to three stars." },
    new[] { "Escape opens the options. F1 pauses, F2 resumes.", "Press Menu for the options." },
  };

  /// <summary>
  /// GameScene, ArcadeGameScene and Level1..Level20: the game screen with its GUI camera, the top row of buttons,
  /// the options dialog, tutorial, lost, results and yes/no dialogs waiting above the screen, UIEvents and the
  /// help board prefab that the help button instantiates.
  /// </summary>
  static void GameScene()
  {
    Managers();
    MainCamera();
    Camera gui = Obj<Camera>("GUICamera", null, 0, 0, -10f);
    gui.orthographic = true;
    gui.orthographicSize = 5f;
    GameScreenController screen = Obj<GameScreenController>("ScreenController");
    screen.tag = "GameController";
    screen.musicAudioClip = Clip("gameMusic", 120f);
    screen.helpBoard = GameHelpBoardPrefab();
    Obj<UIEvents>("UIEvents");
    GameButton<OptionsButton>("OptionsButton", null, -6f, 4.4f, "OPTIONS", null);
    GameButton<RubberButton>("HelpButton", null, -3f, 4.4f, "HELP", null);
    GameButton<RubberButton>("BackButton", null, 6f, 4.4f, "BACK", null);
    Obj("KeypadButtons", null, 6f, -4f);
    GameOptionsDialog();
    GameTutorialDialog();
    LostLevelDialogController lost = GameDialog<LostLevelDialogController>("LostLevelDialog", "LEVEL LOST");
    Obj<EasyFontTextMesh>("ExplanationText", lost.transform, 0, 1f).Text = "No more moves left.";
    GameButton<RubberButton>("QuitButton", lost.transform, 0, -2f, "QUIT", lost);
    GameEndLevelDialog();
    YesNoDialogController yesNo = GameDialog<YesNoDialogController>("YesNoDialog", "QUIT THE LEVEL?");
    Obj<TextMesh>("Text", yesNo.transform, 0, 1f);
    yesNo.dialogClosedFunction.targetTag = "GameController";
    yesNo.dialogClosedFunction.functionName = "YesNoDialogClosed";
    GameButton<RubberButton>("YesButton", yesNo.transform, -2f, -2f, "YES", yesNo);
    GameButton<RubberButton>("NoButton", yesNo.transform, 2f, -2f, "NO", yesNo);
  }

  /// <summary>GameWonScene: the closing message, the win sounds and the back, quit, more games and social buttons.</summary>
  static void GameWonScene()
  {
    Managers();
    MainCamera();
    GameWonScreenController screen = Obj<GameWonScreenController>("ScreenController");
    screen.winGameSound = Clip("winGameSound", 2f);
    screen.winGameSound2 = Clip("winGameSound2", 2f);
    Obj<TextMesh>("CongratulationsText", null, 0, 3f).text = "CONGRATULATIONS! YOU HAVE CLEARED EVERY LEVEL";
    GameButton<RubberButton>("BackButton", null, -3f, 0, "MENU", null);
    GameButton<RubberButton>("MoreGamesButton", null, 3f, 0, "MORE GAMES", null);
    GameButton<RubberButton>("TwitterIcon", null, -3f, -2f, "TWITTER", null);
    GameButton<RubberButton>("FacebookIcon", null, 3f, -2f, "FACEBOOK", null);
    GameButton<RubberButton>("QuitButton", null, 0, -4f, "QUIT", null);
  }

  /// <summary>
  /// HowToPlayScene: the title and bottom bars, the swiping plane of help pages (each an "Item" with TV and non-TV
  /// text) with its page buttons, the back button and the thanks dialog.
  /// </summary>
  static void HowToPlayScene()
  {
    Managers();
    Camera camera = MainCamera();
    HelpScreenController screen = Obj<HelpScreenController>("ScreenController");
    GameObject title = Obj("TitlePlane", null, 0, 4.5f);
    Box(title, 14f, 1f);
    Obj<TextMesh>("Text", title.transform).text = "HOW TO PLAY";
    GameObject bottom = Obj("ScrollingPlaneBottomBar", null, 0, -4.5f);
    Box(bottom, 14f, 1f);
    SwipingPlane plane = HelpPlane(null, true);
    plane.customCamera = camera;
    GameButton<RubberButton>("PreviousButton", bottom.transform, -4f, 0, "<", plane);
    GameButton<RubberButton>("NextButton", bottom.transform, 4f, 0, ">", plane);
    GameButton<RubberButton>("BackButton", title.transform, -6f, 0, "BACK", null);
    GenericDialogController thanks = GameDialog<GenericDialogController>("ThanksDialog", "THANKS");
    Obj<TextMesh>("Text", thanks.transform, 0, 1f).text = "Thanks to everyone who helped make this game.";
    GameButton<RubberButton>("OkButton", thanks.transform, 0, -2f, "OK", thanks);
    screen.thanksDialog = thanks.gameObject;
  }

  /// <summary>A button with its collider and a "Text" label; its handler, when given, as the inspector sets it.</summary>
  static T GameButton<T>(string name, Transform parent, float x, float y, string label, IButtonHandler handler) where T : GenericButton
  {
    T button = Obj<T>(name, parent, x, y);
    button.mLabel = label;
    button.mButtonHandler = handler;
    Box(button.gameObject, 2.4f, 0.8f);
    Obj<TextMesh>("Text", button.transform, 0, 0, -0.1f);
    return button;
  }

  static TextMeshPro GameTmp(string name, Transform parent, float x, float y, string text)
  {
    TextMeshPro tmp = Obj<TextMeshPro>(name, parent, x, y);
    tmp.text = text;
    return tmp;
  }

  /// <summary>A dialog resting above the screen (its hidden place), with a title text.</summary>
  static T GameDialog<T>(string name, string title) where T : GenericDialogController
  {
    T dialog = Obj<T>(name, null, 0, 15f, -2f);
    Obj<TextMesh>("Title", dialog.transform, 0, 3.5f).text = title;
    return dialog;
  }

  /// <summary>The help pages Page1..PageN on a swiping plane; the label of page n is named n.</summary>
  static SwipingPlane HelpPlane(Transform parent, bool withTVVariants)
  {
    SwipingPlane plane = Obj<SwipingPlane>("HelpScrollingPlane", parent);
    Box(plane.gameObject, 14f, 7f);
    for (int n = 1; n <= helpPageTexts.Length; n++)
    {
      GameObject page = Obj<PageContainer>("Page" + n, plane.transform, 16f * (n - 1)).gameObject;
      page.tag = "Item";
      Obj<TextMesh>(withTVVariants ? "NonTV" : "Text", page.transform, 0, 1f).text = helpPageTexts[n - 1][0];
      if (withTVVariants) Obj<TextMesh>("TV", page.transform, 0, 1f).text = helpPageTexts[n - 1][1];
      Obj<TextMesh>(n.ToString(), page.transform, 0, -2.5f).text = n + "/" + helpPageTexts.Length;
    }
    return plane;
  }

  /// <summary>
  /// The in-game help board, kept as a prefab with its own camera (the game turns its GUI camera off while the board
  /// is up); it shows itself once instantiated (initialAction).
  /// </summary>
  static GameObject GameHelpBoardPrefab()
  {
    if (gameHelpBoardPrefab != null) return gameHelpBoardPrefab;
    HelpBoardController board = Obj<HelpBoardController>("HelpBoard", null, 0, 0, -4f);
    board.initialAction = "Show";
    board.customCamera = Obj<Camera>("HelpCamera", board.transform, 0, 0, -10f);
    board.customCamera.orthographic = true;
    board.customCamera.orthographicSize = 5f;
    Obj<TextMesh>("Title", board.transform, 0, 4.5f).text = "HELP";
    GameObject top = Obj("HelpScrollingPlaneTopBar", board.transform, 0, 4.5f);
    Box(top, 14f, 1f);
    GameButton<RubberButton>("CloseHelpDialogButton", top.transform, 6f, 0, "CLOSE", board);
    GameObject bottom = Obj("HelpScrollingPlaneBottomBar", board.transform, 0, -4.5f);
    Box(bottom, 14f, 1f);
    SwipingPlane plane = HelpPlane(board.transform, false);
    plane.customCamera = board.customCamera;
    GameButton<RubberButton>("PreviousButton", bottom.transform, -4f, 0, "<", plane);
    GameButton<RubberButton>("NextButton", bottom.transform, 4f, 0, ">", plane);
    GameButton<RubberButton>("AcknowledgementsButton", board.transform, 0, -3.5f, "THANKS", board);
    return gameHelpBoardPrefab = Host.Prefab(board.gameObject);
  }

  /// <summary>The options board during a game: vibration, the two volume sliders, restart and quit (handled by the board), reset (hidden in game) and close.</summary>
  static void GameOptionsDialog()
  {
    OptionsBoardController board = Obj<OptionsBoardController>("OptionsDialog", null, 0, 15f, -3f);
    board.isDuringGame = true;
    Transform t = board.transform;
    Obj<TextMesh>("Title", t, 0, 3.5f).text = "OPTIONS";
    ToggleButton vibration = GameButton<ToggleButton>("VibrationButton", t, 0, 2.2f, "VIBRATION", board);
    Obj("On", vibration.transform, 1.5f);
    Obj("Off", vibration.transform, 1.5f);
    GameSlider("SoundVolume", t, 1f, "OnSoundVolumeChanged");
    GameSlider("MusicVolume", t, -0.2f, "OnMusicVolumeChanged");
    GameButton<RubberButton>("RestartButton", t, -3f, -2f, "RESTART", board);
    GameButton<RubberButton>("QuitButton", t, 3f, -2f, "QUIT", board);
    GameButton<RubberButton>("ResetGameButton", Obj("ResetGame", t).transform, 0, -3.2f, "RESET", board);
    GameButton<RubberButton>("CloseOptionsDialogButton", t, 5.5f, 3.5f, "CLOSE", null);
  }

  /// <summary>A volume slider bar: a collider 4 wide with its thumb and bar, sending its message while dragged.</summary>
  static void GameSlider(string name, Transform parent, float y, string message)
  {
    SliderBar slider = Obj<SliderBar>(name, parent, -2f, y);
    slider.messageToSend = message;
    Box(slider.gameObject, 4f, 0.6f);
    Box(Obj("Thumb", slider.transform, 4f), 0.6f, 0.6f);
    Obj<SpriteRenderer>("Bar", slider.transform).sprite = Blank("bar");
  }

  /// <summary>The tutorial dialog: one child per section, shown one at a time, and its OK button.</summary>
  static void GameTutorialDialog()
  {
    TutorialDialogsController tutorial = GameDialog<TutorialDialogsController>("TutorialDialog", "TUTORIAL");
    Obj<TextMesh>("Welcome", tutorial.transform, 0, 1f).text = "Finish a level to unlock the next one.";
    Obj<TextMesh>("Stars", tutorial.transform, 0, 1f).text = "Score more to earn up to three stars.";
    foreach (Transform section in tutorial.transform) if (section.name != "Title") section.gameObject.SetActive(false);
    GameButton<RubberButton>("OkButton", tutorial.transform, 0, -2.5f, "OK", tutorial);
  }

  /// <summary>
  /// The results dialog, complete for both modes: heading, three stars with glows, the star message, counting score
  /// and best score, time, best time, moves and their new-best messages, continue/quit/restart, the fail buttons
  /// and the share icons.
  /// </summary>
  static void GameEndLevelDialog()
  {
    EndLevelDialogController dialog = GameDialog<EndLevelDialogController>("EndLevelDialog", "RESULTS");
    Transform t = dialog.transform;
    dialog.gameObject.AddComponent<ButtonController>();
    dialog.minimumScoreToContinue = 10;
    dialog.loseLevelMessage = "Not enough points. Try again!";
    dialog.starSounds = new[] { Clip("starSound1"), Clip("starSound2"), Clip("starSound3") };
    dialog.winEndDingSound = Clip("winEndDingSound");
    dialog.loseEndDingSound = Clip("loseEndDingSound");
    GameTmp("YouWinText", t, 0, 3f, "LEVEL CLEARED!").gameObject.AddComponent<PulsationScript>();
    for (int i = 0; i < 3; i++)
    {
      EndStarScript star = Obj<EndStarScript>("Star" + (i + 1), t, 2f * (i - 1), 2f);
      dialog.starsArrayList.Add(star.gameObject);
    }
    GameTmp("MessageText", t, 0, 1.2f, "");
    AudioClip tick = Clip("scoreSound", 0.1f);
    GameTmp("ScoreText", t, -2f, 0.4f, "").gameObject.AddComponent<CountingText>().countingAudioClip = tick;
    GameObject best = GameTmp("BestScoreText", t, 2f, 0.4f, "").gameObject;
    best.AddComponent<CountingText>();
    best.AddComponent<EndStarScript>();
    GameTmp("NewHighScoreMessage", t, 2f, -0.2f, "NEW BEST!").gameObject.AddComponent<PulsationScript>();
    GameTmp("TimeText", t, -2f, -0.4f, "").gameObject.AddComponent<TimeCountingText>().countingAudioClip = tick;
    GameTmp("BestTimeText", t, 2f, -0.4f, "");
    GameTmp("NumberOfMovesText", t, -2f, -1f, "").gameObject.AddComponent<PulsationScript>();
    GameTmp("BestNumberOfMovesText", t, 2f, -1f, "");
    GameTmp("NewBestNumerOfMovesMessage", t, 2f, -1.4f, "FEWEST MOVES!").gameObject.AddComponent<PulsationScript>();
    GameTmp("FailedText", t, 0, -1.4f, "FAILED");
    string[] names = { "ContinueButton", "RestartButton", "QuitButton", "RestartAfterFailButton", "QuitAfterFailButton" };
    string[] labels = { "CONTINUE", "RESTART", "QUIT", "RETRY", "QUIT" };
    for (int i = 0; i < names.Length; i++)
    {
      RubberButton button = GameButton<RubberButton>(names[i], t, i < 3 ? 3f * (i - 1) : 3f * (i - 3) - 1.5f, i < 3 ? -2.4f : -3.4f, labels[i], dialog);
      button.gameObject.AddComponent<PunchToScale>();
    }
    dialog.mContinueButton = t.Find("ContinueButton").gameObject;
    GameButton<TwitterShareButton>("TwitterIcon", t, 5f, -2.4f, "TWEET", dialog);
    GameButton<ShareButton>("FacebookIcon", t, 5f, -3.4f, "SHARE", dialog);
    GameButton<ShareButton>("ShareIcon", t, 5f, -1.4f, "SEND", dialog);
  }
}
