/*
 * Drives the game's button, ad and layout components through the EngineTest Host, which runs
 * frames, feeds mouse, key, stick and touch input, and collects log lines in Host.output. Each
 * test class's constructor resets the static state its tests rely on and builds the shared
 * objects: a camera, a sound manager and a handler, or a screen controller. Tests build
 * hierarchies inside Host.Build and advance time with Host.Step and Host.RunSeconds. They then
 * assert on log lines, on which child layers are active and on transform positions. Where a test
 * checks Host.errors, nothing may have failed along the way.
 */
using GARRETRA;
using UnityEngine;
using Xunit;

/// <summary>Buttons and keyboard or joystick navigation.</summary>
public class ButtonTests : EngineTest
{
  /// <summary>
  /// Every button made by Button&lt;T&gt; reports to this one handler, and Clicks counts its
  /// HandleButtonClick lines by button name.
  /// </summary>
  readonly IButtonHandler handler;

  public ButtonTests()
  {
    // These are static, so each test starts with touch off and no dialog shown; a test that flags
    // a dialog visible would otherwise leave menu keys ignored for the next test.
    Util.SetTouchDetected(false);
    GenericDialogController.isDialogVisible = false;
    GenericDialogController.currentlyVisibleDialog = null;
    GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
    cam.AddComponent<Camera>().orthographic = true;
    cam.transform.position = new Vector3(0, 0, -10);
    // The clip names produce the "[sound] click" and "[sound] nav" lines that the tests look for.
    SoundFxManager sound = Make<SoundFxManager>("SoundFxManager");
    sound.buttonClickSound = new AudioClip("click", 0.1f);
    sound.joystickNavSound = new AudioClip("nav", 0.1f);
    handler = Make<IButtonHandler>("Handler");
  }

  /// <summary>A button with the child layers the scenes give it, handled by the test's handler.</summary>
  T Button<T>(string name, Transform parent = null) where T : GenericButton
  {
    T button = null;
    Host.Build(() =>
    {
      GameObject go = new GameObject(name);
      go.transform.SetParent(parent);
      // Shown finds these layers by name with transform.Find, so each must exist; a missing one
      // gives a null Transform and Shown fails.
      foreach (string layer in new[] { "Highlighter", "DownState", "SelectedState", "On", "Off" }) new GameObject(layer).transform.SetParent(go.transform);
      button = go.AddComponent<T>();
      button.mButtonHandler = handler;
    });
    return button;
  }

  /// <summary>
  /// activeSelf is the layer's own flag, so the result does not depend on whether the button itself
  /// is active.
  /// </summary>
  static bool Shown(GenericButton button, string layer) { return button.transform.Find(layer).gameObject.activeSelf; }

  /// <summary>
  /// Matches whole lines, so "Play" does not count clicks of a button named "PlayAgain".
  /// </summary>
  static int Clicks(string name) { return Host.output.FindAll(l => l == "IButtonHandler::HandleButtonClick " + name).Count; }

  /// <summary>Presses the button, holds it for the given time, moves the pointer by dx pixels, releases.</summary>
  static void Release(GenericButton button, float holdSeconds, float dx)
  {
    Host.MouseDown(button.gameObject);
    Host.RunSeconds(holdSeconds);
    Host.MouseMove(Input.mousePosition + new Vector3(dx, 0, 0));
    Host.MouseUp();
    Host.Step(2);
  }

  [Fact]
  public void TappedButtonShowsItsDownStateAndReportsAValidClick()
  {
    GenericButton button = Button<GenericButton>("Play");
    Assert.False(Shown(button, "Highlighter"));
    Host.MouseDown(button.gameObject);
    Host.Step();
    Assert.True(Shown(button, "DownState"));
    Host.MouseUp();
    Host.Step(2);
    Assert.Equal(1, Clicks("Play"));
    Assert.True(button.mIsClicked);
    // DownState is still up when the click is counted and clears within 0.2 s.
    Host.RunSeconds(0.2f);
    Assert.False(Shown(button, "DownState"));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void ClickIsValidForAQuickShortTapOrAStillReleaseUnderThreeSeconds()
  {
    GenericButton button = Button<GenericButton>("Play");
    // Traced: a 0.1 s hold with a 30 px move clicks as a quick tap, 1 s held still clicks, 1 s
    // with the same move does not, and 3.5 s held still does not; mIsClicked reflects only the
    // latest release, and the handler sees 2 clicks.
    Release(button, 0.1f, 30);
    Assert.True(button.mIsClicked);
    Release(button, 1f, 0);
    Assert.True(button.mIsClicked);
    Release(button, 1f, 30);
    Assert.False(button.mIsClicked);
    Release(button, 3.5f, 0);
    Assert.False(button.mIsClicked);
    Assert.Equal(2, Clicks("Play"));
  }

  [Fact]
  public void ReleaseWhilePausedClicksAtOnce()
  {
    GenericButton button = Button<GenericButton>("Resume");
    // A frame runs before timeScale is set to 0, and the click then arrives within Host.Click
    // itself, with no time run.
    Host.Step();
    Time.timeScale = 0;
    Host.Click(button.gameObject);
    Assert.Equal(1, Clicks("Resume"));
  }

  [Fact]
  public void RubberButtonBouncesThenClicks()
  {
    RubberButton button = Button<RubberButton>("Start");
    Host.Click(button.gameObject);
    // Sound and pre-click come at once but the click waits: after 0.05 s the scale is above 1.04,
    // and by 0.2 s the click has fired and the scale is back to 1 to three places.
    Assert.True(Printed("[sound] click"));
    Assert.True(Printed("IButtonHandler::HandleButtonPreClick"));
    Assert.Equal(0, Clicks("Start"));
    Host.RunSeconds(0.05f);
    Assert.True(button.transform.localScale.x > 1.04f);
    Host.RunSeconds(0.15f);
    Assert.Equal(1, Clicks("Start"));
    Assert.Equal(1f, button.transform.localScale.x, 3);
  }

  [Fact]
  public void RubberButtonIgnoresALongHoldAndStillBouncesWhilePaused()
  {
    RubberButton button = Button<RubberButton>("Start");
    // A 3.5 s hold is not a click for this button either: there is no sound and no click even
    // after another 0.5 s.
    Release(button, 3.5f, 0);
    Host.RunSeconds(0.5f);
    Assert.Equal(0, Clicks("Start"));
    Assert.False(Printed("[sound] click"));
    // With time paused, a fresh click still completes within 0.3 s of run time, so the bounce does
    // not stop at timeScale 0.
    Time.timeScale = 0;
    Host.Click(button.gameObject);
    Host.RunSeconds(0.3f);
    Assert.Equal(1, Clicks("Start"));
  }

  [Fact]
  public void ToggleButtonFlipsItsStateOnClickAndKey()
  {
    ToggleButton toggle = Button<ToggleButton>("Sound");
    // The toggle starts off: a click turns it on and swaps the On and Off layers, and the key path
    // flips it back and counts as a second click.
    Host.Click(toggle.gameObject);
    Assert.True(toggle.IsOn());
    Assert.True(Shown(toggle, "On"));
    Assert.False(Shown(toggle, "Off"));
    Assert.Equal(1, Clicks("Sound"));
    Assert.True(Printed("[sound] click"));
    toggle.HandleKeyDownFromNonTouch();
    Assert.False(toggle.IsOn());
    Assert.True(Shown(toggle, "Off"));
    Assert.Equal(2, Clicks("Sound"));
  }

  [Fact]
  public void KeypadToggleStartsFromTheKeptChoiceAndKeepsTheNewOne()
  {
    // The keypad object exists before the button and the stored choice is 0, so after one frame
    // both the toggle and the keypad are off; the click shows the keypad and stores 1.
    GameObject keypad = new GameObject("EasyTouchControlsCanvas");
    PlayerPrefs.SetInt("keypadVisible", 0);
    KeypadToggleButton toggle = Button<KeypadToggleButton>("KeypadToggle");
    Host.Step();
    Assert.False(toggle.IsOn());
    Assert.False(keypad.activeSelf);
    Host.Click(toggle.gameObject);
    Assert.True(keypad.activeSelf);
    Assert.Equal(1, PlayerPrefs.GetInt("keypadVisible"));
  }

  [Fact]
  public void SelectableButtonClicksOnPress()
  {
    SelectableButton button = Button<SelectableButton>("CardSet");
    Assert.False(Shown(button, "SelectedState"));
    // The click comes on the press itself, with no release; the selected layer shows only once
    // ShowSelectedState is called.
    Host.MouseDown(button.gameObject);
    Host.Step();
    Assert.Equal(1, Clicks("CardSet"));
    Assert.True(Printed("[sound] click"));
    button.ShowSelectedState();
    Assert.True(Shown(button, "SelectedState"));
  }

  [Fact]
  public void InfoButtonHighlightsThenClicksAfterAMoment()
  {
    InfoButton button = Button<InfoButton>("Info");
    // The press alone shows nothing; the release shows DownState and Highlighter, and the click
    // follows within 0.2 s.
    Host.MouseDown(button.gameObject);
    Host.Step();
    Assert.False(Shown(button, "DownState"));
    Host.MouseUp();
    Host.Step();
    Assert.True(Shown(button, "DownState"));
    Assert.True(Shown(button, "Highlighter"));
    Assert.Equal(0, Clicks("Info"));
    Host.RunSeconds(0.2f);
    Assert.Equal(1, Clicks("Info"));
  }

  [Fact]
  public void OptionsButtonFindsItsDialogAndClicksAfterAnyRelease()
  {
    // The button already holds this dialog right after Button<T>, with no frame run, so the dialog
    // must exist first.
    GameObject dialog = new GameObject("OptionsDialog");
    OptionsButton button = Button<OptionsButton>("OptionsButton");
    Assert.Same(dialog, button.optionsDialog);
    // A 3.5 s hold moved 100 px, which a GenericButton rejects, still clicks here within 0.3 s.
    Release(button, 3.5f, 100);
    Host.RunSeconds(0.3f);
    Assert.Equal(1, Clicks("OptionsButton"));
  }

  [Fact]
  public void ArrowsMoveTheHighlightThroughTabbingListsAndEnterClicks()
  {
    ButtonController menu = Make<ButtonController>("Menu");
    GenericButton play = Button<GenericButton>("Play", menu.transform), help = Button<GenericButton>("Help", menu.transform);
    GenericButton quit = Button<GenericButton>("Quit", menu.transform);
    // Only three lists are set: play to help on the right, help to quit going down, quit to play
    // going left.
    play.tabbingRight = new[] { help };
    help.tabbingDown = new[] { quit };
    quit.tabbingLeft = new[] { play };
    Host.Step();
    Assert.True(Shown(play, "Highlighter"));
    Host.PressKey(KeyCode.RightArrow);
    Assert.Same(help, menu.activeButton);
    Assert.False(Shown(play, "Highlighter"));
    Assert.True(Shown(help, "Highlighter"));
    Assert.True(Printed("[sound] nav"));
    Host.PressKey(KeyCode.DownArrow);
    Assert.Same(quit, menu.activeButton);
    // quit has no tabbingUp list; this assertion pins that UpArrow from quit still lands on play.
    Host.PressKey(KeyCode.UpArrow);
    Assert.Same(play, menu.activeButton);
    Host.PressKey(KeyCode.Return);
    Assert.Equal(1, Clicks("Play"));

    // With a dialog flagged visible and no current dialog handling these buttons, arrows and
    // Return leave the menu alone; compare ButtonsOfTheVisibleDialogStillNavigateAndClick.
    GenericDialogController.isDialogVisible = true;
    Host.PressKey(KeyCode.RightArrow);
    Host.PressKey(KeyCode.Return);
    Assert.Same(play, menu.activeButton);
    Assert.Equal(1, Clicks("Play"));
  }

  /// <summary>A ButtonController holding buttons tabbed to the right one after another.</summary>
  GenericButton[] Row(out ButtonController menu, params string[] names)
  {
    // The local row is needed because C# does not let the lambda below use the out parameter menu.
    ButtonController row = menu = Make<ButtonController>("Menu");
    GenericButton[] buttons = System.Array.ConvertAll(names, n => Button<GenericButton>(n, row.transform));
    for (int i = 0; i + 1 < buttons.Length; i++) buttons[i].tabbingRight = new[] { buttons[i + 1] };
    // After this frame the first button is the active one.
    Host.Step();
    return buttons;
  }

  [Fact]
  public void TabbingTakesTheFirstEnabledActiveButtonOfTheList()
  {
    GenericButton[] b = Row(out ButtonController menu, "Play", "Locked", "Hidden", "Help");
    // Locked is disabled and Hidden is inactive, so RightArrow skips both and lands on Help.
    b[0].tabbingRight = new[] { b[1], b[2], b[3] };
    b[1].Enable(false);
    b[2].gameObject.SetActive(false);
    Host.PressKey(KeyCode.RightArrow);
    Assert.Same(b[3], menu.activeButton);
  }

  [Fact]
  public void StickMovesPastThreeQuartersAndRepeatsAfterAFifthOfASecond()
  {
    GenericButton[] b = Row(out ButtonController menu, "Play", "Help", "Quit");
    // Traced: 0.5 is under the three-quarter threshold, so 0.3 s pass with no move; at 1 the first
    // frame moves to Help, 0.1 s later it has not repeated, and by 0.25 s it has moved on to Quit.
    Input.SetAxis("Horizontal", 0.5f);
    Host.RunSeconds(0.3f);
    Assert.Same(b[0], menu.activeButton);
    Input.SetAxis("Horizontal", 1f);
    Host.Step();
    Assert.Same(b[1], menu.activeButton);
    Host.RunSeconds(0.1f);
    Assert.Same(b[1], menu.activeButton);
    Host.RunSeconds(0.15f);
    Assert.Same(b[2], menu.activeButton);
  }

  [Fact]
  public void TouchModeDropsTheHighlightAndIgnoresKeysUntilItEnds()
  {
    GenericButton[] b = Row(out ButtonController menu, "Play", "Help");
    // Touch mode clears the highlight on the next frame, and RightArrow and Return do nothing;
    // once it is off, a single RightArrow brings the highlight back and moves it to Help.
    Util.SetTouchDetected(true);
    Host.Step();
    Assert.False(Shown(b[0], "Highlighter"));
    Host.PressKey(KeyCode.RightArrow);
    Host.PressKey(KeyCode.Return);
    Assert.Same(b[0], menu.activeButton);
    Assert.Equal(0, Clicks("Play"));
    Util.SetTouchDetected(false);
    Host.PressKey(KeyCode.RightArrow);
    Assert.True(Shown(b[1], "Highlighter"));
  }

  [Fact]
  public void ButtonsOfTheVisibleDialogStillNavigateAndClick()
  {
    GenericButton[] b = Row(out ButtonController menu, "OkButton", "CancelButton");
    GenericDialogController dialog = Make<GenericDialogController>("Dialog");
    // These buttons report to the dialog that is marked visible, so the keys still work and the
    // dialog receives CancelButton's click.
    foreach (GenericButton button in b) button.mButtonHandler = dialog;
    GenericDialogController.isDialogVisible = true;
    GenericDialogController.currentlyVisibleDialog = dialog;
    Host.PressKey(KeyCode.RightArrow);
    Host.PressKey(KeyCode.Return);
    Assert.True(Printed("GenericDialogController::HandleButtonClick CancelButton"));
  }

  GameObject Speaker(bool withSource)
  {
    GameObject speaker = new GameObject("Speaker");
    // Only a speaker with an AudioSource gives a "[sound] tap" line in these tests.
    if (withSource) speaker.AddComponent<AudioSource>();
    return speaker;
  }

  [Fact]
  public void ButtonFunctionSendsItsMessageOnClickOrItsNamedButton()
  {
    ProgressBar bar = Make<ProgressBar>("HealthBar");
    GARRETRAButtonFunction button = Make<GARRETRAButtonFunction>("Heal");
    button.functionTarget = bar.transform;
    button.functionName = "SetValue";
    button.functionParameter = 40;
    button.buttonName = "Fire1";
    button.soundClick = new AudioClip("tap");
    button.soundSource = Speaker(true).transform;
    // Clicking sends SetValue with 40 to the bar; the parameter is read when sent, so changing it
    // to 70 and pressing Fire1 sets 70.
    Host.Click(button.gameObject);
    Assert.Equal(40, bar.value);
    Assert.True(Printed("[sound] tap"));
    button.functionParameter = 70;
    Host.PressButton("Fire1");
    Assert.Equal(70, bar.value);
  }

  [Fact]
  public void ButtonFunctionWithoutASourceOrNameOnlyClicks()
  {
    ProgressBar bar = Make<ProgressBar>("HealthBar");
    GARRETRAButtonFunction button = Make<GARRETRAButtonFunction>("Heal");
    // With no functionName and a speaker without an AudioSource, the click changes nothing, plays
    // nothing and raises no error.
    button.functionTarget = bar.transform;
    button.soundClick = new AudioClip("tap");
    button.soundSource = Speaker(false).transform;
    Host.Click(button.gameObject);
    Assert.Equal(0, bar.value);
    Assert.False(Printed("[sound] tap"));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void LoadLevelButtonUnpausesAndLoadsItsSceneAfterTheDelay()
  {
    // Registers an empty Level1 so that loading it can log "[scene] Level1".
    Host.RegisterScene("Level1", () => { });
    GARRETRAButtonLoadLevel button = Make<GARRETRAButtonLoadLevel>("Go");
    button.levelName = "Level1";
    button.soundClick = new AudioClip("tap");
    button.soundSource = Speaker(true).transform;
    // With time paused, the click restores timeScale to 1 and plays the tap at once, while the
    // scene loads only within the following 0.5 s.
    Time.timeScale = 0;
    Host.Click(button.gameObject);
    Assert.Equal(1f, Time.timeScale);
    Assert.True(Printed("[sound] tap"));
    Assert.False(Printed("[scene] Level1"));
    Host.RunSeconds(0.5f);
    Assert.True(Printed("[scene] Level1"));
  }

  [Fact]
  public void LoadLevelButtonWithoutANameLoadsNothing()
  {
    // levelName is left unset; a second of run time still loads no scene and logs no error.
    GARRETRAButtonLoadLevel button = Make<GARRETRAButtonLoadLevel>("Go");
    Host.Click(button.gameObject);
    Host.RunSeconds(1);
    Assert.DoesNotContain(Host.output, l => l.StartsWith("[scene]"));
    Assert.Empty(Host.errors);
  }
}

/// <summary>Banner and interstitial ads through a screen, consent and the rewarded video.</summary>
public class AdTests : EngineTest
{
  readonly ScreenController screen;

  public AdTests()
  {
    // AdMobController keeps its ad state in static members, so it is cleared before each test.
    AdMobController.DisposeAllAds();
    screen = Make<ScreenController>("ScreenController");
    Host.Step();
  }

  /// <summary>
  /// Counts lines that contain the text, so the ad id or position need not be given.
  /// </summary>
  static int Count(string text) { return Host.output.FindAll(l => l.Contains(text)).Count; }

  [Fact]
  public void ScreenShowsTheBannerAndAnInterstitialOnceLoadedAndHidesTheBanner()
  {
    // true gives a banner at the Bottom.
    screen.ShowBannerAd(true);
    Assert.True(Printed("[ad] banner shown (YOUR_ADMOB_ANDROID_BANNER_ID, Bottom)"));
    // The interstitial shows only once SetupAds has run, and IsInterstitialOpen is false after
    // ShowInterstitial returns.
    screen.SetupAds();
    Assert.False(Printed("[ad] interstitial shown"));
    screen.ShowInterstitial();
    Assert.True(Printed("[ad] interstitial shown (YOUR_ADMOB_ANDROID_INTERSTITIAL_ID)"));
    Assert.False(AdMobController.IsInterstitialOpen());
    // Hiding twice logs one hide; the second call does nothing.
    AdMobController.HideBannerAd();
    AdMobController.HideBannerAd();
    Assert.Equal(1, Count("[ad] banner hidden"));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void TopBannerKeepsItsPlaceWhenShownAgain()
  {
    // false gives a Top banner; showing again with true after a hide keeps it at Top and reuses
    // it, with one request in all.
    screen.ShowBannerAd(false);
    AdMobController.HideBannerAd();
    screen.ShowBannerAd(true);
    Assert.Equal(2, Count("[ad] banner shown (YOUR_ADMOB_ANDROID_BANNER_ID, Top)"));
    Assert.Equal(1, Count("AdMobController RequestBanner"));
  }

  [Fact]
  public void BannerNotYetLoadedIsRequestedAgainOnlyAfterAMinute()
  {
    screen.ShowBannerAd(true);
    // Marks the banner unloaded: a show at 30 s makes no new request and shows nothing, and a show
    // at 61 s requests again, so 3 calls give 2 requests and 2 shows.
    AdMobController.isBannerLoaded = false;
    Host.RunSeconds(30);
    screen.ShowBannerAd(true);
    Assert.Equal(1, Count("AdMobController RequestBanner"));
    Host.RunSeconds(31);
    screen.ShowBannerAd(true);
    Assert.Equal(2, Count("AdMobController RequestBanner"));
    Assert.Equal(2, Count("[ad] banner shown"));
  }

  [Fact]
  public void InterstitialsStopAfterFiveRequestsUntilThreeQuietMinutes()
  {
    // The clock is first moved past three minutes; six requests show five, and after another 181
    // quiet seconds only one of two more requests shows, 6 in all.
    Host.RunSeconds(181);
    screen.SetupAds();
    for (int i = 0; i < 6; i++) screen.ShowInterstitial(true);
    Assert.Equal(5, Count("[ad] interstitial shown"));
    Host.RunSeconds(181);
    screen.ShowInterstitial(true);
    screen.ShowInterstitial(true);
    Assert.Equal(6, Count("[ad] interstitial shown"));
  }

  [Fact]
  public void AdsAreRequestedNonPersonalizedUnlessConsentWasGiven()
  {
    screen.ShowBannerAd(true);
    // With no stored consent the request is non-personalized (npa= 1); storing "pa" under GDPR_npa
    // and disposing the ads makes the next request use npa= 0.
    Assert.True(Printed("createAdRequest  npa= 1"));
    PlayerPrefs.SetString("GDPR_npa", "pa");
    AdMobController.DisposeAllAds();
    screen.ShowBannerAd(true);
    Assert.True(Printed("createAdRequest  npa= 0"));
  }

  [Fact]
  public void RewardedVideoStaysOffWhileItsIdIsEmpty()
  {
    // The rewarded id is empty here, so creating the video leaves it not ready and showing it logs
    // nothing.
    Make<AdMobController>("AdMobController");
    Host.Step();
    AdMobController.CreateRewardBasedVideo();
    Assert.False(AdMobController.IsRewardReady());
    AdMobController.ShowRewardVideo();
    Assert.False(Printed("[ad] rewarded video shown"));
  }

  [Fact]
  public void RewardedVideoClosedBeforeItsRewardStillTellsListenersAndRequestsAnother()
  {
    Make<RewardAdListener>("Shop");
    AdMobController.isRewardVideoCompleted = false;
    // Calls the close handler directly, with isRewardVideoCompleted false as if the video closed
    // before its reward; the listener on Shop is still told, and a new video is requested.
    AdMobController.HandleRewardBasedVideoClosed(null, System.EventArgs.Empty);
    Assert.True(Printed("RewardAdListener::OnRewardVideoClosed Shop"));
    Assert.True(Printed("AdMobController::RequestRewardBasedVideo"));
  }
}

/// <summary>Screen layout helpers placed from the 14 by 10 fit of the GUI camera, and again after a rotation.</summary>
public class LayoutTests : EngineTest
{
  readonly Camera cam;

  public LayoutTests()
  {
    // Fitted to 14 by 10 on 1280 by 800: fitting 10 high needs height 10 and fitting 14 wide needs
    // 14 / 1.6 = 8.75, so size is 5 and half-width 8; in portrait 14 / 0.625 = 22.4 wins, giving
    // size 11.2 and half-width 7.
    GameObject go = new GameObject("GUICamera") { tag = "MainCamera" };
    go.transform.position = new Vector3(0, 0, -10);
    cam = go.AddComponent<Camera>();
    cam.orthographic = true;
  }

  static GameObject Box(string name, float width, Transform parent = null)
  {
    GameObject go = new GameObject(name);
    go.transform.SetParent(parent);
    go.AddComponent<BoxCollider>().size = new Vector3(width, 2, 1);
    return go;
  }

  static GameObject Box2D(string name, Transform parent = null)
  {
    GameObject go = new GameObject(name);
    go.transform.SetParent(parent);
    go.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
    return go;
  }

  static void Near(float x, float y, Vector3 actual)
  {
    // Only x and y are compared, to within 0.001; z is ignored.
    Assert.True(Mathf.Abs(actual.x - x) < 1e-3f && Mathf.Abs(actual.y - y) < 1e-3f, "expected (" + x + ", " + y + ") but was " + actual);
  }

  /// <summary>Turns the 1280 by 800 screen to portrait and runs a frame.</summary>
  static void Rotate()
  {
    // Screen size is set directly, and one frame lets the components react to the change.
    Screen.width = 800;
    Screen.height = 1280;
    Host.Step();
  }

  GameUI BuildGameUI()
  {
    GameUI ui = null;
    Host.Build(() =>
    {
      Box("Bar", 16);
      foreach (string name in new[] { "OptionsButton", "ZoomInButton", "ZoomOutButton", "HideMovableButton", "ShowMovableButton", "UndoButton", "LevelText", "SphereStat", "Timer" }) Box(name, 2);
      ui = new GameObject("GameUI").AddComponent<GameUI>();
    });
    Host.Step();
    return ui;
  }

  [Fact]
  public void GameUILaysOutTheTopRowAndRedoesItInPortrait()
  {
    GameUI ui = BuildGameUI();
    Assert.Equal(5f, cam.orthographicSize, 3);
    // Landscape half-width is 8: Options sits 1.5 inside it at 6.5, the next buttons step by 2,
    // and the left items mirror at -6.5 and -4.5.
    Near(6.5f, -1.125f, ui.optionsButton.localPosition);
    Near(4.5f, -1.125f, ui.showMovableButton.localPosition);
    Near(2.5f, -1.125f, ui.undoButton.localPosition);
    Near(-6.5f, -1.125f, GameObject.Find("SphereStat").transform.localPosition);
    Near(-4.5f, -1.125f, GameObject.Find("Timer").transform.localPosition);
    Assert.False(ui.zoomInButton.gameObject.activeSelf);
    // The visible bar y of 3.4 is 1.6 below the top at 5; in portrait the same gap gives 11.2 -
    // 1.6 = 9.6.
    Near(0, 3.4f, ui.barVisiblePosition);
    Rotate();
    Assert.Equal(11.2f, cam.orthographicSize, 3);
    // In portrait Options moves to 7 - 1.5 = 5.5, and showMovableButton is moved under GameUI and
    // placed low on the screen.
    Near(5.5f, -1.125f, ui.optionsButton.localPosition);
    Near(3.5f, -1.125f, ui.undoButton.localPosition);
    Assert.Same(ui.transform, ui.showMovableButton.parent);
    Near(-5.5f, -10.2f, ui.showMovableButton.localPosition);
    Near(-6f, -1.125f, GameObject.Find("Timer").transform.localPosition);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void GameUISlidesTheBarInFollowsARotationAndHidesItAfterAWin()
  {
    GameUI ui = BuildGameUI();
    Transform bar = GameObject.Find("Bar").transform;
    ui.ShowBar();
    // After the slide-in the bar is at its visible y; after a rotation and another slide it is at
    // 9.6, and HideBar(false) puts it at 24.8 at once.
    Host.RunSeconds(1.1f);
    Near(0, 3.4f, bar.position);
    Assert.True(ui.showMovableButton.gameObject.activeSelf);
    Assert.False(ui.hideMovableButton.gameObject.activeSelf);
    Rotate();
    Host.RunSeconds(1.1f);
    Near(0, 9.6f, bar.position);
    ui.HideBar(false);
    Near(0, 24.8f, bar.position);
    // HideAfterWin removes Timer and hides the show button; rotating back still lays the row out
    // in its landscape place.
    ui.HideAfterWin();
    Assert.Null(GameObject.Find("Timer"));
    Assert.False(ui.showMovableButton.gameObject.activeSelf);
    Screen.width = 1280;
    Screen.height = 800;
    Host.Step();
    Near(6.5f, -1.125f, ui.optionsButton.localPosition);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void GameUIOnTVUsesFixedMarginsAndRaisesTheRow()
  {
    // A TV device model; the finally restores "PC" so that later tests see the default.
    Host.deviceModel = "Amazon AFTM";
    try
    {
      GameUI ui = BuildGameUI();
      // The row moves to x 5.5 instead of 6.5 and up to y 1.6875 instead of -1.125.
      Near(5.5f, 1.6875f, ui.optionsButton.localPosition);
    }
    finally
    {
      Host.deviceModel = "PC";
    }
  }

  [Fact]
  public void TopBarPlacesItsPartsAndZoomsTheScore()
  {
    TopBar top = null;
    GameObject keypad = null;
    Host.Build(() =>
    {
      keypad = new GameObject("KeypadButtons");
      GameObject bar = Box2D("TopBar");
      GameObject score = Box2D("ScoreStat", bar.transform);
      // The score text gets a Renderer so that its material colour can be checked.
      GameObject text = new GameObject("ScoreStatText", typeof(EasyFontTextMesh), typeof(Renderer));
      text.transform.SetParent(score.transform);
      new GameObject("TimeStatText", typeof(EasyFontTextMesh)).transform.SetParent(Box2D("TimeStat", bar.transform).transform);
      Box("OptionsButton", 2, bar.transform);
      Box("DistanceBar", 2, bar.transform);
      top = bar.AddComponent<TopBar>();
      GameEventManager.AddMonoObjectStartedToWaitFor(bar);
    });
    Host.Step();
    EasyFontTextMesh scoreText = GameObject.Find("ScoreStatText").GetComponent<EasyFontTextMesh>();
    // The score is padded to three digits, the bar sits at y 0.35, and the keypad goes to the
    // bottom-right corner (8, -5), which becomes (7, -11.2) in portrait.
    Assert.Equal("000", scoreText.Text);
    Near(0, 0.35f, top.transform.position);
    Near(7, 0, top.transform.Find("ScoreStat").localPosition);
    Near(-8, 0, top.transform.Find("OptionsButton").localPosition);
    Near(8, -5, keypad.transform.position);
    Host.RunSeconds(1);
    top.SetScore(42);
    Host.RunSeconds(0.2f);
    Assert.Equal("042", scoreText.Text);
    // 125.7 s shows as 02:05, that is 2 minutes 5 seconds with the fraction dropped.
    top.SetTime(125.7f);
    Assert.Equal("02:05", GameObject.Find("TimeStatText").GetComponent<EasyFontTextMesh>().Text);
    // Right after a score change the text is green and enlarged; 0.7 s later it is white again at
    // scale 1.
    Assert.Equal(Color.green, scoreText.GetComponent<Renderer>().material.color);
    Assert.True(scoreText.transform.localScale.x > 1.01f);
    Host.RunSeconds(0.7f);
    Assert.Equal(Color.white, scoreText.GetComponent<Renderer>().material.color);
    Assert.Equal(1f, scoreText.transform.localScale.x, 3);
    Rotate();
    Near(7, -11.2f, keypad.transform.position);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void AspectRatiosAlignTheTopUIToTheScreenEdges()
  {
    Host.Build(() =>
    {
      Box("ScoreStat", 2);
      Box2D("OptionsButton");
      Box("LevelNumber", 2);
      Box("PlayerHealthBar", 2);
      new GameObject("HUD", typeof(GARRETRAAspectRatios), typeof(BackgroundOrientationHandler));
    });
    Host.Step();
    // y 4.2 is 0.8 below the top at 5 (10.4 = 11.2 - 0.8 in portrait); LevelNumber's 6.75 is 1.25
    // inside the half-width 8, and its 5.75 is 1.25 inside 7.
    Near(-1, 4.2f, GameObject.Find("ScoreStat").transform.position);
    Near(-6.75f, 4.2f, GameObject.Find("OptionsButton").transform.position);
    Near(6.75f, 4.2f, GameObject.Find("LevelNumber").transform.position);
    Near(-5.75f, 4.2f, GameObject.Find("PlayerHealthBar").transform.position);
    Rotate();
    Near(5.75f, 10.4f, GameObject.Find("LevelNumber").transform.position);
    // The orientation handler records the new height after the rotation frame.
    Assert.Equal(1280, GameObject.Find("HUD").GetComponent<BackgroundOrientationHandler>().lastScreenHeight);
  }

  [Fact]
  public void StickToBottomFollowsTheCameraWhenItIsRefitted()
  {
    FPStickToBottom stick = Make<FPStickToBottom>("Ground");
    Host.Step();
    // It sits at the bottom edge, -orthographicSize; once the camera is refitted for portrait it
    // follows to -11.2.
    Assert.Equal(-5f, stick.transform.position.y, 3);
    Screen.width = 800;
    Screen.height = 1280;
    Util.FitAspectRatio(14, 10, cam);
    Host.Step();
    Assert.Equal(-11.2f, stick.transform.position.y, 3);
  }

  [Fact]
  public void KindleOnlyObjectsShowOnlyOnAKindle()
  {
    PlatformSpecific elsewhere = Make<PlatformSpecific>("KindleBadge");
    elsewhere.kindle = true;
    // On the default device the object is deactivated after its first frame; a new one made while
    // the device model is set stays active.
    Host.Step();
    Assert.False(elsewhere.gameObject.activeSelf);
    Host.deviceModel = "Amazon KFTT";
    try
    {
      PlatformSpecific onKindle = Make<PlatformSpecific>("KindleBadge");
      onKindle.kindle = true;
      Host.Step();
      Assert.True(onKindle.gameObject.activeSelf);
    }
    finally
    {
      Host.deviceModel = "PC";
    }
  }

  [Fact]
  public void TouchControlPlacesItsButtonsInTheBottomCornersAndReportsTouches()
  {
    TouchControl touch = null;
    Host.Build(() =>
    {
      touch = new GameObject("TouchControl").AddComponent<TouchControl>();
      touch.guiLeft = Box("Left", 2);
      touch.guiRight = Box("Right", 2);
      touch.guiJump = Box("Jump", 2);
    });
    Host.Step();
    // Left, Right and Jump land at x -4.5, 2.5 and 4.5 on the row at y -1.5.
    Near(-4.5f, -1.5f, touch.guiLeft.transform.position);
    Near(2.5f, -1.5f, touch.guiRight.transform.position);
    Near(4.5f, -1.5f, touch.guiJump.transform.position);
    // A held touch on Left sets moveLeft and a new touch on Jump sets doSmallJump; holding Jump
    // must set doJump in at least one of the next 12 frames, so the flag is ORed across them;
    // ending the touch sets shouldStopJump and clears the others.
    Input.touches = new[]
    {
      new Touch { position = Host.ScreenPointOf(touch.guiLeft), phase = TouchPhase.Stationary },
      new Touch { position = Host.ScreenPointOf(touch.guiJump), phase = TouchPhase.Began },
    };
    Host.Step();
    Assert.True(touch.moveLeft && touch.doSmallJump);
    Assert.False(touch.moveRight || touch.shouldStopJump);
    Input.touches = new[] { new Touch { position = Host.ScreenPointOf(touch.guiJump), phase = TouchPhase.Stationary } };
    bool jumped = false;
    for (int i = 0; i < 12; i++)
    {
      Host.Step();
      jumped |= touch.doJump;
    }
    Assert.True(jumped);
    Input.touches = new[] { new Touch { position = Host.ScreenPointOf(touch.guiJump), phase = TouchPhase.Ended } };
    Host.Step();
    Assert.True(touch.shouldStopJump);
    Assert.False(touch.moveLeft || touch.doSmallJump);
  }
}
