/*
 * Checks behaviour that reaches beyond single widgets. This covers the camera following the Runner
 * inside bounds and short of a goal, enemy waves and hits passed through nested colliders, links
 * opened from policy and rate buttons, camera captures written as PNG files, the order of the
 * Platform enum, and the promo popup on the title screen. Each class builds its scene through
 * Host.Build and Scenes helpers, then checks positions, component state, PlayerPrefs, written
 * files or printed output lines. The static GDPR visibility flag is reset in the PolicyLinkTests
 * constructor, and each capture test gets a temporary folder that Dispose deletes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using GARRETRA;
using GARRETRA.Types;
using Xunit;
using Platform = Crosstales.Common.Model.Enum.Platform;

public class CameraFollowTests : EngineTest
{
  // A 16 by 10 view (orthographic size 5 on 1280x800) from (0, 0, -10), the Runner starting at the origin (so the
  // camera keeps 2 below it), bounds 100 by 40 around the origin, the goal 2 wide at goalX.
  static Transform Follow(float goalX, string boundsName = "GameBgrBounds")
  {
    Transform runner = null;
    Host.Build(() =>
    {
      Scenes.MainCamera().gameObject.AddComponent<LibCameraFollow>();
      runner = Scenes.Obj("Runner").transform;
      GameObject bounds = Scenes.Obj(boundsName);
      // A 50 by 20 collider scaled by 2 gives bounds of 100 by 40, with x from -50 to 50 and y
      // from -20 to 20.
      bounds.AddComponent<BoxCollider2D>().size = new Vector2(50, 20);
      bounds.transform.localScale = new Vector3(2, 2, 1);
      Scenes.Box(Scenes.Obj("TerrainGoal", null, goalX), 2, 1);
    });
    // Two steps let the camera settle at its first position, (0, -2), before the test moves the
    // runner.
    Host.Step(2);
    return runner;
  }

  static void CameraAt(float x, float y)
  {
    // Three steps give the camera time to reach its target. Unity's Vector3 == compares within a
    // small tolerance, and the message shows where the camera actually is.
    Host.Step(3);
    Vector3 at = Camera.main.transform.position;
    Assert.True(at == new Vector3(x, y, -10), "camera at " + at);
  }

  [Fact]
  public void FollowsTheRunnerWithItsOffset()
  {
    // The runner at (3, 4) puts the camera at x 3 and y 4 − 2 = 2.
    Follow(50).position = new Vector3(3, 4, 0);
    CameraAt(3, 2);
  }

  [Fact]
  public void StopsAtTheBoundsEdges()
  {
    // Without GameBgrBounds an object named Bounds gives the edges. Left and bottom keep half the view inside;
    // the right edge keeps a whole view width (less the x offset) inside.
    Transform runner = Follow(200, "Bounds");
    // Left: -50 + 8 = -42, and right: 50 − 16 = 34. The y limits -20 + 5 = -15 and 20 − 5 = 15
    // apply before the 2-unit drop, which gives -17 and 13.
    runner.position = new Vector3(-100, -100, 0);
    CameraAt(-42, -17);
    runner.position = new Vector3(100, 100, 0);
    CameraAt(34, 13);
  }

  [Fact]
  public void TheGoalLimitWinsOverTheBounds()
  {
    // The bounds alone would stop at x 34; the goal at 20 (2 wide) keeps x at 20 - (12 - 2).
    Follow(20).position = new Vector3(100, 0, 0);
    // With the runner on y 0, y stays at 0 − 2 = -2.
    CameraAt(10, -2);
  }

  [Fact]
  public void StaysPutOnceTheRunnerIsGone()
  {
    Transform runner = Follow(50);
    runner.position = new Vector3(3, 4, 0);
    // DestroyImmediate removes the runner before any step, so the camera never follows it to (3,
    // 4) and must carry on without a target while logging no errors.
    Object.DestroyImmediate(runner.gameObject);
    CameraAt(0, -2);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void FollowPlayerKeepsItsOffsetFromThePlayer()
  {
    GameObject player = null;
    FollowPlayer follow = null;
    Host.Build(() =>
    {
      // The Player tag is the only link between the hero and FollowPlayer here.
      player = new GameObject("Hero") { tag = "Player" };
      follow = Scenes.Obj<FollowPlayer>("Camera");
      follow.offset = new Vector3(0, 1, -10);
    });
    player.transform.position = new Vector3(5, 2, 0);
    Host.Step();
    // (5, 2, 0) plus the offset (0, 1, -10) gives (5, 3, -10) after one step.
    Assert.Equal(new Vector3(5, 3, -10), follow.transform.position);
  }
}

public class EnemyWaveTests : EngineTest
{
  class Hero : MonoBehaviour
  {
    /// <summary>
    /// Starts at 5, so each hurting touch shows as a drop of one.
    /// </summary>
    public float health = 5;

    /// <summary>
    /// Reached by message name, so the enemy needs no reference to this type.
    /// </summary>
    void ChangeHealth(float change) { health += change; }
  }

  // An enemy at (2, 3) with health 3 and shield 1, hit through a nested collider one unit to its right.
  static GARRETRANestedCollider Hitbox(Transform parent = null)
  {
    GARRETRAEnemy enemy = Scenes.Obj<GARRETRAEnemy>("Enemy", parent, 2, 3);
    enemy.health = 3;
    enemy.shield = 1;
    // The hitbox is a child at local x 1, so it sits at world (3, 3) while the enemy stays at (2,
    // 3).
    return Scenes.Obj<GARRETRANestedCollider>("Hitbox", enemy.transform, 1);
  }

  [Fact]
  public void AWavesEnemiesWaitForActivate()
  {
    GARRETRAWaves waves = null;
    GARRETRANestedCollider hitbox = null;
    GameObject resting = null;
    Host.Build(() =>
    {
      waves = Scenes.Obj<GARRETRAWaves>("Waves");
      WaveGameObject wave = Scenes.Obj<WaveGameObject>("Wave1", waves.transform);
      waves.waves.Add(wave);
      hitbox = Hitbox(wave.transform);
      Scenes.Obj<GARRETRAEnemy>("Enemy", wave.transform);
      resting = Scenes.Obj<GARRETRAEnemy>("Resting", wave.transform).gameObject;
      resting.SetActive(false);
    });
    WaveGameObject first = waves.waves[0];
    // Building the wave leaves its enemies inactive until Activate turns them on; the hitbox's
    // owner is expected to be the wave's first enemy.
    Assert.All(first.predefinedEnemies, e => Assert.False(e.gameObject.activeSelf));
    first.Activate();
    Assert.All(first.predefinedEnemies, e => Assert.True(e.gameObject.activeSelf));
    Assert.Same(first.predefinedEnemies[0], hitbox.parentEnemy);
    // An enemy already hidden in the scene is not one of the wave's.
    Assert.Equal(2, first.predefinedEnemies.Length);
    Assert.False(resting.activeSelf);
  }

  [Fact]
  public void TouchesForwardedFromTheHitboxHurtOnlyThePlayer()
  {
    GARRETRANestedCollider hitbox = null;
    Hero hero = null;
    Collider2D heroBox = null, rock = null;
    Host.Build(() =>
    {
      hitbox = Hitbox();
      hero = Scenes.Obj<Hero>("Hero");
      hero.tag = "Player";
      heroBox = hero.gameObject.AddComponent<BoxCollider2D>();
      rock = Scenes.Obj<BoxCollider2D>("Rock");
    });
    // Two touches from the player, one by collision and one by trigger, take health from 5 to 3,
    // one each; the rock's touches change nothing.
    hitbox.SendMessage("OnCollisionEnter2D", new Collision2D { collider = heroBox });
    hitbox.SendMessage("OnTriggerEnter2D", heroBox);
    Assert.Equal(3, hero.health);
    hitbox.SendMessage("OnCollisionEnter2D", new Collision2D { collider = rock });
    hitbox.SendMessage("OnTriggerEnter2D", rock);
    Assert.Equal(3, hero.health);
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void TheShieldTakesHitsFirstAndNoHealthDestroysTheEnemy()
  {
    GARRETRANestedCollider hitbox = null;
    Host.Build(() => hitbox = Hitbox());
    GARRETRAEnemy enemy = hitbox.parentEnemy;
    // Shield 1 takes 0.5 and keeps 0.5. The next 2.5 empties it with 0.5, and the remaining 2
    // comes off health: 3 − 2 = 1.
    hitbox.SendMessage("DamageShield", 0.5f);
    Assert.Equal((0.5f, 3f), (enemy.shield, enemy.health));
    hitbox.SendMessage("DamageShield", 2.5f);
    Assert.Equal((0f, 1f), (enemy.shield, enemy.health));
    // Health reaching 0 destroys the enemy by the next step, and the hitbox child goes with it.
    hitbox.SendMessage("ChangeHealth", -1f);
    Host.Step();
    Assert.True(enemy == null && hitbox == null);
  }

  [Fact]
  public void HitEffectsAppearAtTheEnemy()
  {
    GARRETRANestedCollider hitbox = null;
    Transform spark = Host.Prefab(new GameObject("Spark")).transform;
    Host.Build(() => hitbox = Hitbox());
    // HitEffect makes a loose copy at the enemy's position (2, 3), not the hitbox's (3, 3); the
    // shield effect's copy is made under the enemy at the same place.
    hitbox.SendMessage("HitEffect", spark);
    Transform loose = GameObject.Find("Spark(Clone)").transform;
    Assert.Null(loose.parent);
    Assert.Equal(new Vector3(2, 3, 0), loose.position);
    // The shield's effect stays with the enemy.
    hitbox.SendMessage("ShieldHitEffect", spark);
    Transform held = hitbox.parentEnemy.transform.Find("Spark(Clone)");
    Assert.Equal(new Vector3(2, 3, 0), held.position);
  }
}

public class PolicyLinkTests : EngineTest
{
  /// <summary>
  /// The expected printed lines: the browser line for the policy page, and the url line for the
  /// store page of this app's identifier.
  /// </summary>
  const string Policy = "[browser] https://studio.example/links/policy.html";
  static string Store { get { return "[url] market://details?id=" + Application.identifier; } }

  PolicyLink links;

  public PolicyLinkTests()
  {
    // isVisible is static, so a value left by an earlier test would block every click here.
    GDPRDialogController.isVisible = false;
    Host.Build(() =>
    {
      Scenes.MainCamera();
      links = Scenes.Obj<PolicyLink>("PolicyLink");
    });
  }

  void Click(string buttonName)
  {
    GenericButton button = null;
    Host.Build(() => button = Scenes.Obj<GenericButton>(buttonName));
    // Both buttons forward to the same PolicyLink, which picks the action by the button's name.
    button.mButtonHandler = links;
    Host.Click(button.gameObject);
    Host.Step();
  }

  [Fact]
  public void PrivacyButtonOpensThePolicy()
  {
    Click("PrivacyButton");
    Assert.True(Printed(Policy));
  }

  [Fact]
  public void RateButtonMarksThePlayerAsRatedAndOpensTheStore()
  {
    Click("RateButton");
    // Rating stores "yes" under this PlayerPrefs key and opens only the store, not the policy.
    Assert.Equal("yes", PlayerPrefs.GetString("rate_dialog_player_has_rated"));
    Assert.True(Printed(Store));
    Assert.False(Printed(Policy));
  }

  [Fact]
  public void ClicksAreIgnoredWhileTheGDPRDialogShows()
  {
    GameObject dialog = null;
    // While the GDPR dialog object is active, both buttons do nothing and no rating is stored;
    // once it is hidden, clicks work again.
    Host.Build(() => dialog = Scenes.Obj<GDPRDialogController>("GDPRDialog").gameObject);
    Click("PrivacyButton");
    Click("RateButton");
    Assert.False(Printed(Policy) || Printed(Store));
    Assert.False(PlayerPrefs.HasKey("rate_dialog_player_has_rated"));
    dialog.SetActive(false);
    Click("PrivacyButton");
    Assert.True(Printed(Policy));
  }

  [Fact]
  public void LearnMoreOpensTheAdsPage()
  {
    // The learn-more handler is called directly and opens the ads page without any button.
    links.OnGDPRLearnMoreClicked();
    Assert.True(Printed("[browser] https://studio.example/links/ads.html"));
  }
}

public class CameraCaptureTests : EngineTest, System.IDisposable
{
  /// <summary>
  /// xUnit makes a new instance for each test, so each test gets its own empty folder, which
  /// Dispose removes with its contents.
  /// </summary>
  readonly string folder = Directory.CreateTempSubdirectory("capture").FullName;

  public void Dispose() { Directory.Delete(folder, true); }

  // The handler with its CameraButton; the capturer sits on the handler, or on CameraButton/ThumbCamera (hidden).
  CameraCaptureButtonHandler handler;
  /// <summary>
  /// Set only when the capturer is built hidden under the button.
  /// </summary>
  GameObject thumb;

  void Build(bool onHandler, string buttonName = "CameraButton")
  {
    Host.Build(() =>
    {
      Scenes.MainCamera();
      handler = Scenes.Obj<CameraCaptureButtonHandler>("CaptureHandler");
      GenericButton button = Scenes.Obj<GenericButton>(buttonName, handler.transform);
      button.mButtonHandler = handler;
      if (onHandler) handler.gameObject.AddComponent<CameraCapture>();
      else (thumb = Scenes.Obj<CameraCapture>("ThumbCamera", button.transform).gameObject).SetActive(false);
    });
  }

  void Click(string filename)
  {
    // The filename is a full path inside the temporary folder; the handler's first child is the
    // button built above.
    handler.filename = Path.Combine(folder, filename);
    Host.Click(handler.transform.GetChild(0).gameObject);
    // Two steps, because the capture is written from the frame after the click.
    Host.Step(2);
  }

  static void AssertPng(string path)
  {
    byte[] png = File.ReadAllBytes(path);
    // The first eight bytes must match the fixed signature that starts every PNG file.
    Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, png.Take(8).ToArray());
  }

  [Fact]
  public void CameraButtonWritesTheNextFrameAsPng()
  {
    Build(true);
    // A name without .png has the extension added, so shot becomes shot.png.
    Click("shot");
    AssertPng(Path.Combine(folder, "shot.png"));
  }

  [Fact]
  public void TheHiddenThumbCameraIsShownToCapture()
  {
    Build(false);
    Click("thumb.png"); // a name that ends in .png is kept as it is
    // Capturing turns the hidden ThumbCamera on.
    Assert.True(thumb.activeSelf);
    AssertPng(Path.Combine(folder, "thumb.png"));
  }

  [Fact]
  public void OtherButtonsCaptureNothing()
  {
    // The handler captures only for a button named CameraButton, so ShareButton writes no file.
    Build(true, "ShareButton");
    Click("shot");
    Assert.Empty(Directory.GetFiles(folder));
  }
}

public class PlatformEnumTests : EngineTest
{
  [Fact]
  public void PlatformsCountUpFromZeroInTheirOrder()
  {
    string[] names = { "Windows", "OSX", "Linux", "IOS", "Android", "WSA", "Web", "Unsupported", "MaryTTS" };
    // Each name must be the enum value whose number is its index, Windows 0 through MaryTTS 8, and
    // the enum must have no other values.
    Assert.Equal(names, names.Select((n, i) => ((Platform)i).ToString()));
    Assert.Equal(names.Length, System.Enum.GetValues<Platform>().Length);
  }
}

public class PromoPopupTests : EngineTest
{
  const string Link = "https://studio.example/promo";

  // The title screen under the main camera (screen bottom at y -5) and the PromoPopup it looks up.
  static TitleScreenController Title(out PromoPopupController popup)
  {
    // Managers and the main camera are built first; the popup starts at (3, 0) with a
    // SpriteRenderer to hold the loaded image.
    TitleScreenController title = null;
    PromoPopupController made = null;
    Host.Build(() =>
    {
      Scenes.Managers();
      Scenes.MainCamera();
      title = Scenes.Obj<TitleScreenController>("ScreenController");
      title.promoURL = Link;
      made = Scenes.Obj<PromoPopupController>("PromoPopup", null, 3, 0);
      made.gameObject.AddComponent<SpriteRenderer>();
    });
    Host.Step();
    popup = made;
    return title;
  }

  [Fact]
  public void ThePromoRisesFromBelowTheScreenAndOpensItsLink()
  {
    Texture2D image = new Texture2D(200, 100);
    // Loading an image gives the popup a sprite made from that texture and moves it to y -35,
    // below the screen bottom at -5; after 3.5 s it rests at -4.5.
    Title(out PromoPopupController popup).OnPromoImageLoaded(image);
    Assert.Same(image, popup.GetComponent<SpriteRenderer>().sprite.texture);
    Assert.Equal(new Vector3(3, -35, 0), popup.transform.position);
    Host.RunSeconds(3.5f);
    Assert.Equal(new Vector3(3, -4.5f, 0), popup.transform.position);
    // A click on the shown popup opens promoURL.
    Host.Click(popup.gameObject);
    Assert.True(Printed("[url] " + Link));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void NoPromoMeansNoLinkAndNoMove()
  {
    TitleScreenController title = Title(out PromoPopupController popup);
    // Without a loaded image a click opens nothing, and an inactive popup ignores a later image
    // and stays at (3, 0).
    Host.Click(popup.gameObject);
    Assert.False(Printed("[url]"));
    popup.gameObject.SetActive(false);
    title.OnPromoImageLoaded(new Texture2D(200, 100));
    Assert.Equal(new Vector3(3, 0, 0), popup.transform.position);
    Assert.Empty(Host.errors);
  }
}
