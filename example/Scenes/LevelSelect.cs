using UnityEngine;

public static partial class Scenes
{
  static void LevelSelectScene()
  {
    Managers();
    MainCamera();
  }

  static void TileSelectScreen()
  {
    Managers();
    MainCamera();
  }

}
