using System;
using UnityEngine;

/// <summary>
/// The scene builders: each creates only the objects and components that the scripts look up or need,
/// named as the code names them, with blank placeholder clips, sprites and textures. Values a scene would
/// set in the inspector are set here.
/// </summary>
public static partial class Scenes
{
  public static void RegisterAll()
  {
    Host.RegisterScene("FirstScene", FirstScene);
    Host.RegisterScene("TitleScene", TitleScene);
    Host.RegisterScene("LoadingScene", LoadingScene);
    Host.RegisterScene("LevelSelectScene", LevelSelectScene);
    Host.RegisterScene("WorldSelectScene", LevelSelectScene);
    Host.RegisterScene("LoadingLevelSelectorScene", LoadingLevelSelectorScene);
    Host.RegisterScene("TileSelectScreen", TileSelectScreen);
    Host.RegisterScene("GameScene", GameScene);
    Host.RegisterScene("ArcadeGameScene", GameScene);
    for (int level = 1; level <= LevelManager.numberOfLevels; level++)
    {
      Host.RegisterScene(LevelManager.GetGameSceneName(level), GameScene);
    }
    Host.RegisterScene("GameWonScene", GameWonScene);
    Host.RegisterScene("HowToPlayScene", HowToPlayScene);
  }

  /// <summary>A GameObject under a parent at a local position.</summary>
  public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
  {
    GameObject go = new GameObject(name);
    if (parent != null) go.transform.SetParent(parent, false);
    go.transform.localPosition = new Vector3(x, y, z);
    return go;
  }

  /// <summary>A GameObject with one component, returned for setting its inspector values.</summary>
  public static T Obj<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
  {
    return Obj(name, parent, x, y, z).AddComponent<T>();
  }

  /// <summary>A blank placeholder clip.</summary>
  public static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }

  public static Texture2D Texture(int width = 4, int height = 4) { return new Texture2D(width, height); }

  public static Sprite Blank(string name)
  {
    Sprite sprite = Sprite.Create(Texture(), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
    sprite.name = name;
    return sprite;
  }

  /// <summary>The main camera: orthographic, 10 units high, looking along +z from z = -10.</summary>
  public static Camera MainCamera()
  {
    GameObject go = Obj("Main Camera", null, 0, 0, -10);
    go.tag = "MainCamera";
    Camera camera = go.AddComponent<Camera>();
    camera.orthographic = true;
    camera.orthographicSize = 5f;
    return camera;
  }

  /// <summary>A box collider sized w by h, so raycasts and taps find the object.</summary>
  public static BoxCollider Box(GameObject go, float w = 1, float h = 1)
  {
    BoxCollider box = go.AddComponent<BoxCollider>();
    box.size = new Vector3(w, h, 0.2f);
    return box;
  }

  /// <summary>A Unity UI button whose click the scene binds to a method, as the inspector's On Click list does.</summary>
  public static GameObject UIButton(string name, Transform parent, Action onClick)
  {
    GameObject go = Obj(name, parent);
    go.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => onClick());
    return go;
  }
}
