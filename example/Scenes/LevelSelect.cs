using TMPro;
using UnityEngine;

public static partial class Scenes
{
  const int levelsPerPage = 8;
  const float pageWidth = 16f;

  /// <summary>
  /// LevelSelectScene and WorldSelectScene: pages of eight level buttons (stars, best time, lock) on the swiping
  /// plane, the previous and next page buttons beside it, the back button in the top bar and the can't-play dialog.
  /// </summary>
  static void LevelSelectScene()
  {
    Managers();
    Camera camera = MainCamera();
    LevelSelectScreenController screen;
    Transform plane = SelectFrame(pageWidth, 8f, out screen);
    screen.cantPlayLevelDialog = CantPlayLevelDialog();
    SwipingPlane swiping = plane.gameObject.AddComponent<SwipingPlane>();
    swiping.customCamera = camera;
    Obj("TV", GameObject.Find("ScrollingPlaneBottomBar").transform);
    Transform page = null;
    for (int level = 1; level <= LevelManager.numberOfLevels; level++)
    {
      int slot = (level - 1) % levelsPerPage, pageIndex = (level - 1) / levelsPerPage;
      if (slot == 0) page = Obj<PageContainer>("Page" + (pageIndex + 1), plane, pageIndex * pageWidth).transform;
      LevelButton button = SelectButton<LevelButton>(level.ToString(), page, -4.5f + 3f * (slot % 4), slot < 4 ? 1.5f : -1.5f, 2.4f, null);
      button.unlockSound = Clip("unlockSound");
      Transform stars = Obj("Stars", button.transform, 0, 0.8f).transform;
      for (int star = 1; star <= 3; star++) Obj(star.ToString(), stars, 0.5f * (star - 2));
      Obj<TextMeshPro>("TimeText", button.transform, 0, -0.8f);
      Obj("LockIcon", button.transform, 0, 0, -0.1f);
      Obj<ParticleSystem>("UnlockParticles", button.transform);
    }
    SelectButton<RubberButton>("PreviousButton", null, -7f, 0, 1.2f, "<").mButtonHandler = swiping;
    SelectButton<RubberButton>("NextButton", null, 7f, 0, 1.2f, ">").mButtonHandler = swiping;
  }

  /// <summary>
  /// TileSelectScreen: the card-set buttons, the random toggle and the chosen level's win rate on the scrolling
  /// plane, and the can't-play dialog waiting off screen.
  /// </summary>
  static void TileSelectScreen()
  {
    Managers();
    MainCamera();
    CardSetSelectScreenController screen;
    Transform plane = SelectFrame(14f, 7f, out screen);
    screen.gameObject.AddComponent<ButtonController>();
    Transform sets = Obj("Level Buttons", plane, 0, 1f).transform;
    CardSetButton previous = null;
    foreach (string name in new[] { "Classic", "Animals", "Fruits" })
    {
      CardSetButton button = SelectButton<CardSetButton>(name, sets, previous ? previous.transform.localPosition.x + 4f : -4f, 0, 3f, name.ToUpper());
      Obj("Selected", button.transform, 0, 0, 0.1f);
      if (previous)
      {
        previous.tabbingRight = new GenericButton[] { button };
        button.tabbingLeft = new GenericButton[] { previous };
      }
      else screen.activeButton = button;
      previous = button;
    }
    ToggleButton toggle = SelectButton<ToggleButton>("RandomToggle", plane, 0, -1.5f, 1f, "RANDOM");
    Obj("On", toggle.transform, 1f);
    Obj("Off", toggle.transform, 1f);
    DifficultyButton winRate = SelectButton<DifficultyButton>("WinRate", plane, 0, -3f, 1f, null);
    winRate.difficultyLevel = LevelManager.levelNo;
    Obj<TextMesh>("RatioText", winRate.transform, -2f);
    Obj<TextMesh>("PercentText", winRate.transform, 2f);
    screen.cantPlayLevelDialog = CantPlayLevelDialog();
  }

  /// <summary>The can't-play dialog waiting off screen, with its text and OK button.</summary>
  static GameObject CantPlayLevelDialog()
  {
    CantPlayLevelDialogController dialog = Obj<CantPlayLevelDialogController>("CantPlayLevelDialog", null, 20f, 0, -2f);
    Obj<TextMesh>("Text", dialog.transform);
    SelectButton<RubberButton>("OkButton", dialog.transform, 0, -2f, 1.5f, "OK").mButtonHandler = dialog;
    return dialog.gameObject;
  }

  /// <summary>The select screens' frame: the screen controller, top bar with the back button, bottom bar and the plane between them.</summary>
  static Transform SelectFrame<T>(float planeWidth, float planeHeight, out T screen) where T : ScreenController
  {
    screen = Obj<T>("ScreenController");
    Box(Obj("ScrollingPlaneBottomBar", null, 0, -4.5f), 14f, 1f);
    GameObject topBar = Obj("ScrollingPlaneTopBar", null, 0, 4.5f);
    Box(topBar, 14f, 1f);
    SelectButton<RubberButton>("BackButton", topBar.transform, -6f, 0, 1f, "BACK");
    GameObject plane = Obj("ScrollingPlane");
    Box(plane, planeWidth, planeHeight);
    return plane.transform;
  }

  /// <summary>A button sized size by size with its collider, and a Text child showing the label when it has one.</summary>
  static T SelectButton<T>(string name, Transform parent, float x, float y, float size, string label) where T : GenericButton
  {
    T button = Obj<T>(name, parent, x, y);
    Box(button.gameObject, size, size);
    if (label == null) return button;
    button.mLabel = label;
    Obj<TextMesh>("Text", button.transform, 0, 0, -0.1f);
    return button;
  }
}
