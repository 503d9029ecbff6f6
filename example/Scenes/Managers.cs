using UnityEngine;

public static partial class Scenes
{
  /// <summary>
  /// The persistent managers of FirstScene, kept by DontDestroyOnLoad. A scene started on its own gets
  /// them too, as the game's scenes each carry the sound manager.
  /// </summary>
  public static void Managers()
  {
    if (SoundFxManager.GetInstance() != null) return;
    GameObject soundObject = Obj("SoundFxManager");
    soundObject.AddComponent<AudioSource>();
    SoundFxManager sound = soundObject.AddComponent<SoundFxManager>();
    sound.popupOpenSound = Clip("popupOpenSound");
    sound.joystickNavSound = Clip("joystickNavSound");
    sound.buttonClickSound = Clip("buttonClickSound", 0.2f);
    sound.startLevelSound = Clip("startLevelSound");
    sound.levelClearSound = Clip("levelClearSound");
    sound.levelFailSound = Clip("levelFailSound");
    sound.menuSlidingSound = Clip("menuSlidingSound");
    sound.newHighScoreSound = Clip("newHighScoreSound");
    sound.wallCollisionSound = Clip("wallCollisionSound");
    sound.perfectScoreSound = Clip("perfectScoreSound");
    sound.perfectScoreSound2 = Clip("perfectScoreSound2");
    sound.perfectScoreSound3 = Clip("perfectScoreSound3");
    sound.scoreSound = Clip("scoreSound", 0.1f);
    Obj<MusicManager>("MusicManager");
    Obj<PlatformGameServicesProxy>("GameServicesManager").gameObject.AddComponent<GameServicesManager>();
    Obj<AdMobController>("AdMobController");
  }
}
