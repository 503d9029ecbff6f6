using UnityEngine;

public static partial class Scenes
{
  static void FirstScene()
  {
    Managers();
    MainCamera();
  }

  static void LoadingScene()
  {
    Managers();
    MainCamera();
  }

  static void LoadingLevelSelectorScene()
  {
    Managers();
    MainCamera();
  }

}
