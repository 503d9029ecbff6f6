using UnityEngine;

public static partial class Scenes
{
  static void GameScene()
  {
    Managers();
    MainCamera();
  }

  static void GameWonScene()
  {
    Managers();
    MainCamera();
  }

  static void HowToPlayScene()
  {
    Managers();
    MainCamera();
  }

}
