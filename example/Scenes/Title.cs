using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
  /// <summary>
  /// TitleScene: the GUI camera, the fader, the title screen, UIEvents with its dialogs, and the title, level-select,
  /// options, help and info boards. The boards hide themselves on their first frame or rest off screen.
  /// </summary>
  static void TitleScene()
  {
    Managers();
    Camera camera = MainCamera();
    camera.gameObject.name = "GUICamera";
    SpriteRenderer fade = Obj<SpriteRenderer>("Fader", null, 0, 0, -5f);
    fade.sprite = Blank("fader");
    SpriteFaderScript fader = fade.gameObject.AddComponent<SpriteFaderScript>();
    fader.targetColor = new Color(0, 0, 0, 1);
    fader.tweenDuration = 0.2f;
    fader.delayInBetween = 0.1f;
    Obj<TitleScreenController>("ScreenController").musicAudioClip = Clip("titleMusic", 120f);
    TitleDialogs();
    TitleBoard();
    TitleLevelSelectBoard(camera);
    GameOptionsDialog();
    UnityEngine.Object.FindObjectOfType<OptionsBoardController>().isDuringGame = false;
    TitleHelpBoard(camera);
    TitleInfoBoard();
    Obj<TextMesh>("CantLoginToGameServiceslDialog", null, 0, -3.2f).text = "Can't sign in to the game service.";
    GameButton<RubberButton>("LogoutGameServiceButton", null, -5.5f, -4.2f, "SIGN OUT", null);
    GameButton<RubberButton>("LoginGameServiceButton", null, -5.5f, -3.2f, "SIGN IN", null);
    GameButton<RubberButton>("AchievementButton", null, 5.5f, -3.2f, "ACHIEVEMENTS", null);
    // The scene's own copy goes at once and has the kept manager find this scene's buttons.
    Obj<GameServicesManager>("GameServicesManager");
  }

  /// <summary>UIEvents and the Unity UI dialogs it finds by name, their buttons bound as the inspector binds them.</summary>
  static void TitleDialogs()
  {
    UIEvents ui = Obj<UIEvents>("UIEvents");
    Transform exit = TitleUIDialog("ExitConfirmDialog", ui.transform, "Do you want to quit the game?");
    TitleAnswer("YesButton", exit, -2f, ui.ExitConfirmDialogEvent);
    TitleAnswer("NoButton", exit, 2f, ui.ExitConfirmDialogEvent);
    Transform reset = TitleUIDialog("ResetGameConfirmDialog", ui.transform, "Reset your progress? Unlocked levels, best times and scores are lost.");
    TitleAnswer("YesButton", reset, -2f, ui.ResetGameConfirmDialogEvent);
    TitleAnswer("NoButton", reset, 2f, ui.ResetGameConfirmDialogEvent);
    Transform thanks = TitleUIDialog("AcknowledgementDialog", ui.transform, "Thanks to everyone who helped make this game.");
    TitleAnswer("OkButton", thanks, 0, ui.AcknowledgementDialogEvent);
    HelpDialog message = TitleUIDialog("MessageDialog", ui.transform, "").GetComponent<HelpDialog>();
    TitleAnswer("OkButton", message.transform, 0, button => message.Hide());
    TitleUIDialog("HelpDialog", ui.transform, "Match the tiles before the time runs out.");
    TitleUIDialog("BuyCharacterDialog", ui.transform, "Buy this character?");
    TitleUIDialog("SellCollectibleDialog", ui.transform, "Sell this collectible?");
    UIButton("HelpDialogButton", ui.transform, ui.ShowHelpDialog);
    UIButton("BuyCharacterButton", ui.transform, ui.ShowBuyDialog);
    UIButton("HowToPlayButton", ui.transform, ui.LoadHowToPlayScene);
    UIButton("WorldsButton", ui.transform, ui.LoadWorldsScene);
  }

  /// <summary>An Animator dialog (HelpDialog) with its "Text".</summary>
  static Transform TitleUIDialog(string name, Transform parent, string text)
  {
    GameObject dialog = Obj(name, parent, 0, 0, -3f);
    dialog.AddComponent<Animator>();
    dialog.AddComponent<HelpDialog>();
    Obj<Text>("Text", dialog.transform, 0, 1f).text = text;
    return dialog.transform;
  }

  /// <summary>A Unity UI button of a dialog that passes itself to its handler, as the On Click list does.</summary>
  static void TitleAnswer(string name, Transform dialog, float x, Action<GameObject> onClick)
  {
    GameObject button = null;
    button = UIButton(name, dialog, () => onClick(button));
    button.transform.localPosition = new Vector3(x, -2f, 0);
    Obj<Text>("Text", button.transform).text = name.Replace("Button", "").ToUpper();
  }

  static ToggleButton TitleToggle(string name, Transform parent, string label)
  {
    ToggleButton toggle = GameButton<ToggleButton>(name, parent, 0, 0, label, null);
    Obj<TextMesh>("On", toggle.transform, 0, -0.6f).text = "ON";
    Obj<TextMesh>("Off", toggle.transform, 0, -0.6f).text = "OFF";
    return toggle;
  }

  /// <summary>The title board: the title, the menu buttons, and the icons and version text that it lays out at the screen edges.</summary>
  static void TitleBoard()
  {
    TitleBoardController board = Obj<TitleBoardController>("TitleBoard");
    Transform t = board.transform;
    GameButton<RubberButton>("TitlePlane", t, 0, 2.6f, "GARRETRA", null);
    Transform menu = Obj("ButtonsPlane", t).transform;
    GameButton<RubberButton>("ChallengesButton", menu, -2f, 1f, "PLAY", null);
    GameButton<RubberButton>("ArcadeButton", menu, 2f, 1f, "ARCADE", null);
    GameButton<RubberButton>("HelpButton", menu, -2f, -0.4f, "HELP", null);
    GameButton<RubberButton>("OptionsButton", menu, 2f, -0.4f, "OPTIONS", null);
    GameButton<RubberButton>("InfoIcon", menu, -2f, -1.8f, "INFO", board);
    GameButton<RubberButton>("LeaderboardButton", menu, 2f, -1.8f, "LEADERBOARD", null);
    GameObject version = Obj("VersionNumberText", Obj("BottomPlane", t).transform);
    version.AddComponent<TextMesh>().text = "v1.0";
    Box(version, 1f, 0.5f);
    GameButton<RubberButton>("QuitIcon", t, 0, 0, "QUIT", null);
    GameButton<RubberButton>("OptionsIcon", t, 0, 0, "SETTINGS", null);
    TitleToggle("SoundToggle", t, "SOUND");
    TitleToggle("MusicToggle", t, "MUSIC");
  }

  /// <summary>The level-select board: bars, a swiping plane of two pages of ten level buttons, home and page buttons.</summary>
  static void TitleLevelSelectBoard(Camera camera)
  {
    // The plane is made before its board so that its pages are listed when the board's Start focuses one.
    SwipingPlane plane = Obj<SwipingPlane>("WorldScrollingPlane");
    LevelSelectBoardController board = Obj<LevelSelectBoardController>("LevelSelectBoard", null, 0, 0, -1f);
    board.customCamera = camera;
    Transform t = board.transform;
    GameObject top = Obj("WorldScrollingPlaneTopBar", t, 0, 4.5f);
    Box(top, 16f, 1f);
    Obj<TextMesh>("Text", top.transform, 0, -0.5f).text = "SELECT A LEVEL";
    plane.transform.SetParent(t, false);
    plane.customCamera = camera;
    Box(plane.gameObject, 16f, 7f);
    Obj<TextMesh>("TotalScore", Obj("Anchor1", plane.transform, -6f, -0.2f).transform);
    for (int level = 1; level <= LevelManager.numberOfLevels; level++)
    {
      Transform page = level % 10 == 1 ? Obj<PageContainer>("Page" + (level / 10 + 1), plane.transform, 16f * (level / 10)).transform
        : plane.transform.Find("Page" + ((level - 1) / 10 + 1));
      int slot = (level - 1) % 10;
      LevelButton button = GameButton<LevelButton>(level.ToString(), page, -5.2f + 2.6f * (slot % 5), -1.2f - 2.2f * (slot / 5), level.ToString(), null);
      button.unlockSound = Clip("unlockSound");
      Obj<TextMesh>("LockIcon", button.transform, 0, -0.6f).text = "LOCKED";
      Obj<ParticleSystem>("UnlockParticles", button.transform);
    }
    GameObject bottom = Obj("WorldScrollingPlaneBottomBar", t, 0, -4.5f);
    Box(bottom, 16f, 1f);
    GameButton<RubberButton>("HomeButton", bottom.transform, -5.5f, 0, "BACK", board);
    plane.previousButton = GameButton<RubberButton>("PreviousButton", bottom.transform, -1.5f, 0, "<", plane);
    plane.nextButton = GameButton<RubberButton>("NextButton", bottom.transform, 1.5f, 0, ">", plane);
  }

  /// <summary>The title's help board: the help pages on a swiping plane, page buttons, close, acknowledgements and tutorial.</summary>
  static void TitleHelpBoard(Camera camera)
  {
    HelpBoardController board = Obj<HelpBoardController>("HelpBoard", null, 0, 0, -1f);
    Transform t = board.transform;
    GameObject top = Obj("HelpScrollingPlaneTopBar", t, 0, 4.5f);
    Box(top, 16f, 1f);
    Obj<TextMesh>("Text", top.transform, 0, -0.5f).text = "HOW TO PLAY";
    GameButton<RubberButton>("CloseHelpDialogButton", top.transform, 6f, -0.5f, "CLOSE", board);
    SwipingPlane plane = HelpPlane(t, false);
    plane.customCamera = camera;
    GameObject bottom = Obj("HelpScrollingPlaneBottomBar", t, 0, -4.5f);
    Box(bottom, 16f, 1f);
    plane.previousButton = GameButton<RubberButton>("PreviousButton", bottom.transform, -1.5f, 0, "<", plane);
    plane.nextButton = GameButton<RubberButton>("NextButton", bottom.transform, 1.5f, 0, ">", plane);
    GameButton<RubberButton>("AcknowledgementsButton", bottom.transform, -5f, 0, "THANKS", board);
    GameButton<RubberButton>("TutorialButton", bottom.transform, 5f, 0, "TUTORIAL", board);
  }

  /// <summary>The info board, resting above the screen: the credits, home, policy and rate links, and the social links.</summary>
  static void TitleInfoBoard()
  {
    InfoBoardController board = Obj<InfoBoardController>("InfoBoard", null, 0, 12f, -1f);
    Transform t = board.transform;
    Obj<TextMesh>("Text", t, 0, 2.5f).text = "GARRETRA by Example Studio";
    GameButton<RubberButton>("HomeButton", t, -5.5f, 3.8f, "BACK", board);
    PolicyLink links = Obj<PolicyLink>("PolicyLink", t);
    GameButton<RubberButton>("PrivacyPolicyButton", t, -2.5f, 0.5f, "PRIVACY POLICY", links);
    GameButton<RubberButton>("RateButton", t, 2.5f, 0.5f, "RATE THIS GAME", links);
    GameButton<RubberButton>("TwitterIcon", t, -2.5f, -1f, "TWITTER", null);
    GameButton<RubberButton>("FacebookIcon", t, 2.5f, -1f, "FACEBOOK", null);
  }
}
