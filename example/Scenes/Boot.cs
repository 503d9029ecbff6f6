using UnityEngine;

public static partial class Scenes
{
  /// <summary>The first scene: sets up ads, then loads the title on its 30th frame.</summary>
  static void FirstScene()
  {
    Managers();
    MainCamera();
    Obj<FirstScreenController>("ScreenController");
  }

  /// <summary>The loading scene: loads LoadingScreenController.nextSceneName on its 10th frame.</summary>
  static void LoadingScene()
  {
    Managers();
    MainCamera();
    Obj<LoadingScreenController>("ScreenController");
  }

  /// <summary>Loads LevelSelectScene on its 4th frame.</summary>
  static void LoadingLevelSelectorScene()
  {
    Managers();
    MainCamera();
    Obj<LoadingLevelSelectorScreenController>("ScreenController");
  }
}
