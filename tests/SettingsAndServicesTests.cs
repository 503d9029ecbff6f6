/*
 * Checks that sound settings and game-service sign-in work through the title scene and persist
 * between runs. Each test instance gets its own temp PlayerPrefs file, which Run sets before every
 * start, so a later run reads what an earlier one saved; Dispose deletes the file after the test.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Sound settings and game services, through the title scene and kept between runs.</summary>
public class SettingsAndServicesTests : EngineTest, System.IDisposable
{
  readonly string prefs = Path.GetTempFileName();

  public void Dispose() { File.Delete(prefs); }

  void Run(string scene)
  {
    // Set before each start because the EngineTest constructor resets it to null.
    PlayerPrefs.file = prefs;
    Commands.Start(scene);
  }

  [Fact]
  public void VolumeSlidersReachBothManagersAndTheTitleTogglesTurnSoundOff()
  {
    Run("TitleScene");
    Commands.Execute("click OptionsIcon");
    // Drags of -2 and -3 bring sound to 0.5 and music to 0.25. The next run shows them as 50 and
    // 25 on the sliders.
    Commands.Execute("drag SoundVolume/Thumb -2");
    Commands.Execute("drag MusicVolume/Thumb -3");
    Assert.Equal(0.5f, SoundFxManager.GetInstance().globalVolume, 2);
    Assert.Equal(0.25f, MusicManager.GetInstance().globalVolume, 2);

    Run("TitleScene");
    Commands.Execute("click OptionsIcon");
    Assert.Equal(50f, GameObject.Find("SoundVolume").GetComponent<SliderBar>().value, 0);
    Assert.Equal(25f, GameObject.Find("MusicVolume").GetComponent<SliderBar>().value, 0);
    Commands.Execute("click CloseOptionsDialogButton");
    // The toggles switch both managers off, and the third run still has sound off with the
    // toggle's Off child shown.
    Commands.Execute("click SoundToggle");
    Commands.Execute("click MusicToggle");
    Assert.False(SoundFxManager.GetInstance().IsOn());
    Assert.False(MusicManager.GetInstance().IsOn());

    Run("TitleScene");
    Assert.False(SoundFxManager.GetInstance().IsOn());
    Assert.NotNull(GameObject.Find("SoundToggle/Off"));
    Assert.Null(GameObject.Find("SoundToggle/On"));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void SignInShowsTheButtonsIsRememberedSubmitsAndSignOutHidesThem()
  {
    Run("TitleScene");
    GameServicesManager services = GameServicesManager.GetInstance();
    bool failed = false;
    services.OnSignInFailedEvent += () => failed = true;
    GameObject login = GameObject.Find("LoginGameServiceButton");
    // The button is hidden first, so the sign-in failure can be seen to show it again.
    login.SetActive(false);
    services.GetComponent<PlatformGameServicesProxy>().OnSignInFailed();
    Assert.True(login.activeSelf && failed && !services.IsSignedIn());

    Commands.Execute("click LoginGameServiceButton");
    Assert.True(services.IsSignedIn());
    Assert.Null(GameObject.Find("LoginGameServiceButton"));
    Assert.NotNull(GameObject.Find("AchievementButton"));

    // A fresh run starts signed out and is signed in after two seconds, remembering the earlier
    // sign-in.
    Run("TitleScene");
    services = GameServicesManager.GetInstance();
    Assert.False(services.IsSignedIn());
    Commands.Execute("wait 2");
    Assert.True(services.IsSignedIn());
    // A score of 35 is submitted as 0:35, and the single achievement call records three entries.
    services.SubmitScore(35);
    services.SubmiAchievement(35);
    PlatformGameServicesProxy proxy = services.GetComponent<PlatformGameServicesProxy>();
    Assert.Equal(new[] { "0:35" }, proxy.scores);
    Assert.Equal(3, proxy.achievements.Count);
    Commands.Execute("click LeaderboardButton");
    Assert.True(Printed("[game service] leaderboard: 0:35"));
    Commands.Execute("click AchievementButton");
    Assert.True(Printed("[game service] achievements: " + string.Join(", ", proxy.achievements)));

    // Logging out brings back the login button, hides the achievements button and stores 0 under
    // hasSignedInToGameService.
    services.OnLogoutButtonClicked();
    Assert.False(services.IsSignedIn());
    Assert.NotNull(GameObject.Find("LoginGameServiceButton"));
    Assert.Null(GameObject.Find("AchievementButton"));
    Assert.Equal(0, PlayerPrefs.GetInt("hasSignedInToGameService"));
    Assert.Empty(Host.errors);
  }
}
