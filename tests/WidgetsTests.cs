/*
 * Exercises the HUD widgets and effects: each test builds its objects inside a Host.Build
 * callback, steps or runs time forward, then checks transforms, colours, texts and the printed
 * sound and animation lines. The constructor gives every test's scene an orthographic main camera
 * at z -10 and a SoundFxManager with a click clip, so ScreenAt can turn a world x into a mouse
 * position and button sounds show up in the output. Bar and Slider build the shared widget shapes,
 * and BarOf and TextOf read back their Bar child and text.
 */
using GARRETRA;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Hears the counting texts that finish, as the results dialog does.</summary>
public class CountingListener : MonoBehaviour
{
  /// <summary>
  /// Set to the CountingText that last reported completion; the counting test compares it by
  /// reference.
  /// </summary>
  public CountingText heard;

  /// <summary>
  /// Reached by message name when a CountingText this object was added to finishes; the counting
  /// test expects the finished text itself as the argument.
  /// </summary>
  void OnCountingCompleted(CountingText sender) { heard = sender; }
}

/// <summary>HUD widgets and effects.</summary>
public class WidgetsTests : EngineTest
{
  public WidgetsTests()
  {
    // Camera.main finds this camera by its MainCamera tag, and because it is orthographic at z -10
    // facing the origin, ScreenAt maps a world x on y 0 to a screen point.
    GameObject cam = new GameObject("GUICamera") { tag = "MainCamera" };
    cam.transform.position = new Vector3(0, 0, -10);
    cam.AddComponent<Camera>().orthographic = true;
    // This clip is what the slider test later expects printed as "[sound] click".
    Make<SoundFxManager>("SoundFxManager").buttonClickSound = new AudioClip("click", 0.1f);
  }

  /// <summary>
  /// Adds the given components when the object is made and parents it, which keeps the Build
  /// callbacks short.
  /// </summary>
  static GameObject Child(string name, GameObject parent, params System.Type[] components)
  {
    GameObject go = new GameObject(name, components);
    go.transform.SetParent(parent.transform);
    return go;
  }

  /// <summary>A bar widget with a "Bar" sprite four units wide and a text under it.</summary>
  static T Bar<T>(string name) where T : Component
  {
    T made = null;
    // The widget is built inside Host.Build and stepped once, so its start-up has run before the
    // test calls it; the Bar's x scale of 4 is the full length that percentages are measured
    // against.
    Host.Build(() =>
    {
      GameObject go = new GameObject(name);
      Child("Bar", go, typeof(SpriteRenderer)).transform.localScale = new Vector3(4, 1, 1);
      Child("Text", go, typeof(EasyFontTextMesh));
      made = go.AddComponent<T>();
    });
    Host.Step();
    return made;
  }

  static Transform BarOf(Component widget) { return widget.transform.Find("Bar"); }

  /// <summary>
  /// Reads the first EasyFontTextMesh under the widget, which Bar places in its Text child.
  /// </summary>
  static string TextOf(Component widget) { return widget.GetComponentInChildren<EasyFontTextMesh>().Text; }

  [Fact]
  public void HealthBarsScaleAndColourTheBarAndShowPercentOrNumber()
  {
    HealthBar health = Bar<HealthBar>("PlayerHealthBar");
    // With a default of 120, a value of 90 is 90 / 120 = 75%, so the text reads 75% and the 4-unit
    // bar shrinks to 4 × 0.75 = 3.
    health.SetDefaultValue(120);
    health.SetValue(90);
    Assert.Equal("75%", TextOf(health));
    Assert.Equal(3f, BarOf(health).localScale.x, 3);
    // At 75% the colour sits halfway from yellow to green; at 30 / 120 = 25% it sits halfway from
    // yellow to red, so yellow marks the middle of the range.
    Assert.Equal(Color.Lerp(Color.yellow, Color.green, 0.5f), BarOf(health).GetComponent<SpriteRenderer>().material.color);
    health.SetValue(30);
    Assert.Equal(Color.Lerp(Color.yellow, Color.red, 0.5f), BarOf(health).GetComponent<SpriteRenderer>().material.color);

    HealthTextBar shield = Bar<HealthTextBar>("ShieldBar");
    // With no value set the text bar shows 0; a value of 40 then gives a scale of 4 × 0.4 = 1.6,
    // so 100 fills the bar.
    Assert.Equal("0", TextOf(shield));
    shield.SetValue(40);
    Assert.Equal("40", TextOf(shield));
    Assert.Equal(1.6f, BarOf(shield).localScale.x, 3);
    // The string overload writes the text exactly as given.
    shield.SetValue("MAX");
    Assert.Equal("MAX", TextOf(shield));
  }

  /// <summary>A slider four units wide from x = -2, with its thumb at the left end, nearer the camera.</summary>
  SliderBar Slider(string name)
  {
    SliderBar slider = null;
    Host.Build(() =>
    {
      GameObject go = new GameObject(name);
      go.transform.position = new Vector3(-2, 0, 0);
      go.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
      GameObject thumb = Child("Thumb", go, typeof(BoxCollider));
      // The thumb sits at z -1, between the camera at -10 and the slider's own collider at 0, so a
      // press over it hits the thumb first.
      thumb.transform.localPosition = new Vector3(0, 0, -1);
      Child("Bar", go, typeof(SpriteRenderer));
      slider = go.AddComponent<SliderBar>();
      // The slider passes its value on through this message; the Mirror progress bar in the drag
      // test is expected to pick it up.
      slider.messageToSend = "SetValue";
    });
    Host.Step();
    return slider;
  }

  /// <summary>
  /// Places the mouse over a world x on the slider's line at y 0.
  /// </summary>
  static Vector3 ScreenAt(float x) { return Camera.main.WorldToScreenPoint(new Vector3(x, 0, 0)); }

  [Fact]
  public void SliderIsDraggedByItsThumbAndTellsTheScene()
  {
    SliderBar slider = Slider("SoundSlider");
    ProgressBar mirror = Bar<ProgressBar>("Mirror");
    // Only a press on the thumb starts a drag; the next test presses elsewhere.
    Host.MouseDown(slider.thumb);
    Host.Step();
    Assert.True(slider.isDragged);
    Host.MouseMove(ScreenAt(1));
    Host.Step();
    // The value comes from where the pointer falls along the 4-unit width that starts at x -2: (1
    // − (−2)) / 4 = 0.75, so 75.
    Assert.Equal(75f, slider.value, 3);
    Assert.Equal(75f, mirror.value, 3);
    // This Bar child has no extra scale, so its x scale equals the fraction; at 75% the colour
    // follows the same yellow-to-green rule as the health bar.
    Assert.Equal(0.75f, BarOf(slider).localScale.x, 3);
    Assert.Equal(Color.Lerp(Color.yellow, Color.green, 0.5f), BarOf(slider).GetComponent<SpriteRenderer>().material.color);
    // x 5 would be (5 + 2) / 4 = 175%, and the value is held at 100.
    Host.MouseMove(ScreenAt(5));
    Host.Step();
    Assert.Equal(100f, slider.value, 3);
    Host.MouseUp();
    Host.Step();
    Assert.False(slider.isDragged);
    // The click clip from the constructor's SoundFxManager is expected to be printed at some point
    // during the press, drag and release.
    Assert.True(Printed("[sound] click"));
    Assert.Empty(Host.errors);
  }

  [Fact]
  public void SliderIgnoresAPressOffItsThumb()
  {
    SliderBar slider = Slider("MusicSlider");
    // x 0 is two units right of the thumb's centre at x -2, outside its unit-wide collider but
    // still on the slider's, so the press misses the thumb and the later move drags nothing.
    Host.MouseMove(ScreenAt(0));
    Input.SetMouseButton(0, true);
    Host.Step();
    Host.MouseMove(ScreenAt(1));
    Host.Step();
    Assert.False(slider.isDragged);
    Assert.Equal(0f, slider.value);
  }

  [Fact]
  public void UnityGUIProgressBarFillsItsRangeWithOrWithoutATween()
  {
    UnityGUIProgressBar bar = Make<UnityGUIProgressBar>("LevelProgress", typeof(Image));
    bar.minFillAmount = 0.2f;
    bar.maxFillAmount = 0.8f;
    Host.Step();
    Image image = bar.GetComponent<Image>();
    // 50% maps into the 0.2 to 0.8 fill range as 0.2 + 0.5 × 0.6 = 0.5; one step in, the tween has
    // not arrived yet, and 0.3 s later it has.
    bar.SetValue(50);
    Host.Step();
    Assert.True(image.fillAmount < 0.5f);
    Host.RunSeconds(0.3f);
    Assert.Equal(0.5f, image.fillAmount, 3);
    bar.shouldUseTween = false;
    // With the tween off, 100 sets the fill to the top of the range, 0.8, at once, without a step.
    bar.SetValue(100);
    Assert.Equal(0.8f, image.fillAmount, 3);
  }

  [Fact]
  public void CountingTextsCountUpTickAndTellTheirListeners()
  {
    AudioClip tick = new AudioClip("tick", 0.05f);
    CountingListener listener = Make<CountingListener>("ResultsDialog");
    CountingText score = Make<CountingText>("ScoreText", typeof(TextMeshPro));
    score.prefix = "Score ";
    score.countingAudioClip = tick;
    score.AddListener(listener.gameObject);
    // Counts from 0 to 10 over one second; the text is written at once as prefix, start value and
    // suffix.
    score.StartCounting(0, 10, 1, " pts");
    Assert.Equal("Score 0 pts", score.GetComponent<TextMeshPro>().text);
    Host.RunSeconds(0.1f);
    Assert.InRange(score.currentValue, 1, 9);
    Host.RunSeconds(1);
    Assert.Equal("Score 10 pts", score.GetComponent<TextMeshPro>().text);
    // One tick is played per whole number passed, so ten for 0 to 10, and the listener is then
    // sent the finished text.
    Assert.Equal(10, Host.output.FindAll(l => l == "[sound] tick").Count);
    Assert.Same(score, listener.heard);

    TimeCountingText time = Make<TimeCountingText>("TimeText", typeof(TextMesh));
    time.AddListener(listener.gameObject);
    // Note the argument order, suffix before prefix; 83.5 seconds is shown as minutes and whole
    // seconds, 1:23, with the half second dropped.
    time.StartCountingTime(0, 83.5f, 1, "s", "Time ");
    Host.RunSeconds(1.1f);
    Assert.Equal("Time 1:23s", time.GetComponent<TextMesh>().text);
    Assert.Same(time, listener.heard);
  }

  [Fact]
  public void StarDisplayGrowsEachStarInTurnWithItsSoundAndMessage()
  {
    StarDisplayController stars = null;
    Host.Build(() =>
    {
      GameObject go = new GameObject("StarDisplay");
      Child("Message", go, typeof(TextMesh));
      stars = go.AddComponent<StarDisplayController>();
      stars.starObjs = new[] { Child("Star1", go), Child("Star2", go), Child("Star3", go) };
      stars.originalScale = new Vector3[3];
      stars.starSounds = new[] { new AudioClip("star1"), new AudioClip("star2"), new AudioClip("star3") };
    });
    TextMesh message = stars.GetComponentInChildren<TextMesh>();
    Assert.Equal(Vector3.zero, stars.starObjs[0].transform.localScale);
    // Two of three stars are asked for, about two seconds apart: each star's sound and message
    // come as it starts, and its scale has reached one by the next check. After the last requested
    // star the message clears, and the third star stays at zero with no sound.
    stars.ShowStars(2, new[] { "Good", "Great", "Perfect" });
    Host.RunSeconds(2.1f);
    Assert.True(Printed("[sound] star1"));
    Assert.Equal("Good", message.text);
    Host.RunSeconds(2.1f);
    Assert.Equal(Vector3.one, stars.starObjs[0].transform.localScale);
    Assert.Equal("Great", message.text);
    Host.RunSeconds(2.1f);
    Assert.Equal(Vector3.one, stars.starObjs[1].transform.localScale);
    Assert.Equal("", message.text);
    Assert.Equal(Vector3.zero, stars.starObjs[2].transform.localScale);
    Assert.False(Printed("[sound] star3"));

    // Shown again after the object is enabled again: from the first star, to the scene's scale.
    stars.gameObject.SetActive(false);
    stars.gameObject.SetActive(true);
    // After re-enabling, the display starts over from the first message instead of carrying on
    // from where it stopped.
    stars.ShowStars(3, new[] { "Good", "Great", "Perfect" });
    Host.RunSeconds(2.1f);
    Assert.Equal("Good", message.text);
    Host.RunSeconds(6f);
    Assert.Equal(Vector3.one, stars.starObjs[2].transform.localScale);
  }

  /// <summary>
  /// An iTween component on the object is taken as the sign that a tween is running.
  /// </summary>
  static bool Tweening(Component c) { return c.GetComponent<iTween>() != null; }

  [Fact]
  public void PulsationPunchesAfterEachDelayAndStopsAfterItsCount()
  {
    PulsationScript counted = null, looping = null;
    Host.Build(() =>
    {
      counted = new GameObject("Counted").AddComponent<PulsationScript>();
      // Counted stops after two punches, while looping keeps its default count, and the last
      // assert expects it still pulsing.
      counted.numberOfTimes = 2;
      looping = new GameObject("Looping").AddComponent<PulsationScript>();
      foreach (PulsationScript p in new[] { counted, looping })
      {
        p.speed = 0.5f;
        p.targetScale = new Vector3(0.3f, 0.3f, 0);
      }
    });
    counted.StartPulsating();
    looping.StartPulsating();
    // Nothing runs for the first 1.9 s. By 2.2 s the first punch has changed the scale, by 4.7 s a
    // tween is running again, and by 7.2 s both punches are done and the scale is back at one.
    Host.RunSeconds(1.9f);
    Assert.False(Tweening(counted));
    Host.RunSeconds(0.3f);
    Assert.NotEqual(Vector3.one, counted.transform.localScale);
    Host.RunSeconds(2.5f);
    Assert.True(Tweening(counted));
    Host.RunSeconds(2.5f);
    Assert.False(Tweening(counted));
    Assert.Equal(Vector3.one, counted.transform.localScale);
    Assert.True(Tweening(looping));
  }

  [Fact]
  public void BlinkStepsThroughTheSheetOnceAndRests()
  {
    BlinkAnimation blink = Make<BlinkAnimation>("Eyes", typeof(Renderer));
    Host.Step();
    Material material = blink.GetComponent<Renderer>().sharedMaterial;
    // A texture scale of 0.5 by 0.5 shows one quarter of the sheet, so frames are picked by offset
    // on a 2 by 2 grid.
    Assert.Equal(new Vector2(0.5f, 0.5f), material.mainTextureScale);
    blink.Blink();
    // The blink reaches offset (0.5, 0) by 0.3 s and (0.5, 0.5) by 0.8 s; by 1.1 s it has stopped,
    // cleared shouldBlink and returned to offset zero.
    Host.RunSeconds(0.3f);
    Assert.Equal(new Vector2(0.5f, 0), material.mainTextureOffset);
    Host.RunSeconds(0.5f);
    Assert.Equal(new Vector2(0.5f, 0.5f), material.mainTextureOffset);
    Host.RunSeconds(0.3f);
    Assert.False(blink.shouldBlink);
    Assert.Equal(Vector2.zero, material.mainTextureOffset);
  }

  [Fact]
  public void RotationTurnsEveryFrameUnlessPaused()
  {
    RotationScript rotation = Make<RotationScript>("Gear");
    rotation.rotate = true;
    rotation.speed = new Vector3(0, 0, 2);
    // Ten steps at a z speed of 2 give 20 degrees, so at the normal time scale the speed counts
    // per frame.
    Host.Step(10);
    Assert.Equal(20f, rotation.transform.eulerAngles.z, 3);
    // With the time scale at 0, further frames add no turn.
    Time.timeScale = 0;
    Host.Step(10);
    Assert.Equal(20f, rotation.transform.eulerAngles.z, 3);
  }

  [Fact]
  public void SpriteFaderFadesInHoldsThenFadesOut()
  {
    SpriteFaderScript fader = Make<SpriteFaderScript>("Glow", typeof(SpriteRenderer));
    fader.tweenDuration = 1;
    fader.delayInBetween = 1;
    SpriteRenderer sprite = fader.GetComponent<SpriteRenderer>();
    fader.FadeInThenOut();
    // With a one-second tween and a one-second hold, the sprite is fully faded in by 1.1 s, still
    // held at 1.9 s, and faded out to transparent black by 3.1 s.
    Host.RunSeconds(1.1f);
    Assert.Equal(Color.cyan, sprite.color);
    Host.RunSeconds(0.8f);
    Assert.Equal(Color.cyan, sprite.color);
    Host.RunSeconds(1.2f);
    Assert.Equal(new Color(0, 0, 0, 0), sprite.color);
  }

  [Fact]
  public void SpriteTinterTintsOnlyToAVisibleColour()
  {
    SpriteTinter tinter = Make<SpriteTinter>("Tile", typeof(SpriteRenderer));
    tinter.tweenDuration = 0.5f;
    SpriteRenderer sprite = tinter.GetComponent<SpriteRenderer>();
    // Before any retint the sprite stays white.
    Host.RunSeconds(1);
    Assert.Equal(Color.white, sprite.color);
    tinter.Retint(Color.red);
    Host.RunSeconds(0.6f);
    Assert.Equal(Color.red, sprite.color);
    Assert.Equal(Color.red, tinter.currentColorTint);
    // A target with alpha 0 is not applied, so the sprite keeps its red.
    tinter.Retint(new Color(0, 1, 0, 0));
    Host.RunSeconds(0.6f);
    Assert.Equal(Color.red, sprite.color);
  }

  [Fact]
  public void PopupPlaysItsCustomSoundOnceThenItsOpenSound()
  {
    FPPopupAnimator popup = Make<FPPopupAnimator>("Popup", typeof(Animator), typeof(TextMeshProUGUI));
    popup.openSound = new AudioClip("open");
    popup.customSound = new AudioClip("fanfare");
    popup.SetText("Level up");
    // The custom sound replaces the open sound on the first open only. The second open plays the
    // open sound, and closing plays none; each sound is printed before its animation line.
    popup.Open();
    popup.Open();
    popup.Close();
    Assert.Equal("Level up", popup.GetComponent<TextMeshProUGUI>().text);
    Assert.Equal(new[] { "[sound] fanfare", "[animation] Popup Open", "[sound] open", "[animation] Popup Open", "[animation] Popup Close" },
      Host.output.FindAll(l => l.StartsWith("[")));
  }

  [Fact]
  public void BurstPlaysForItsDurationAndStopsAtItsHideTime()
  {
    BurstParticleScript burst = Make<BurstParticleScript>("Burst", typeof(ParticleSystem), typeof(ParticleEmitter));
    ParticleSystem particles = burst.GetComponent<ParticleSystem>();
    // The first step sets the renderer's sorting layer, and the particles do not play until Start
    // is called.
    Host.Step();
    Assert.Equal("ParticleLayer", burst.GetComponent<Renderer>().sortingLayerName);
    Assert.False(particles.isPlaying);
    // Start(0.5) plays for half a second: the particles are still on at 0.4 s and off at 0.6 s.
    burst.Start(0.5f);
    Host.RunSeconds(0.4f);
    Assert.True(particles.isPlaying);
    Host.RunSeconds(0.2f);
    Assert.False(particles.isPlaying);
    // With timeToHide set, a ten-second request does not run its course, and the particles are off
    // 1.5 s later.
    burst.timeToHide = 2;
    burst.Start(10f);
    Host.RunSeconds(1.5f);
    Assert.False(particles.isPlaying);
  }

  [Fact]
  public void ShakeCameraShakesAfterItsDelayAndSettlesAtTheOrigin()
  {
    Transform cam = Camera.main.transform;
    GARRETRAShakeCamera shake = Make<GARRETRAShakeCamera>("Shaker");
    shake.cameraOrigin = new Vector3(0, 0, -10);
    shake.strength = new Vector3(1, 1, 0);
    shake.shakeTime = 0.5f;
    shake.delay = 0.2f;
    // Nothing moves before the 0.2 s delay; at 0.25 s the camera has left its origin, but by no
    // more than the strength of 1 on x.
    Host.RunSeconds(0.15f);
    Assert.False(shake.isShaking);
    Host.RunSeconds(0.1f);
    Assert.True(shake.isShaking);
    Assert.NotEqual(new Vector3(0, 0, -10), cam.position);
    Assert.InRange(cam.position.x, -1f, 1f);
    // By 0.85 s the 0.5 s shake that began at 0.2 s is over, and the camera is back exactly at
    // cameraOrigin.
    Host.RunSeconds(0.6f);
    Assert.False(shake.isShaking);
    Assert.Equal(new Vector3(0, 0, -10), cam.position);
    // StartShake begins a shake on the next step, without waiting for the delay.
    shake.StartShake();
    Host.Step();
    Assert.NotEqual(new Vector3(0, 0, -10), cam.position);
  }

  [Fact]
  public void RemoveAfterDestroysOnTimeAndWaitsForARenderedObjectToLeaveView()
  {
    VALLARIARemoveAfter spark = Make<VALLARIARemoveAfter>("Spark");
    GARRETRARemoveAfter shell = Make<GARRETRARemoveAfter>("Shell"), debris = Make<GARRETRARemoveAfter>("Debris", typeof(SpriteRenderer));
    Host.RunSeconds(0.9f);
    // Destroyed Unity objects convert to false, so these lines check which objects still exist:
    // both timed removers are gone between 0.9 s and 1.1 s.
    Assert.True(spark && shell);
    Host.RunSeconds(0.2f);
    Assert.False(spark || shell);
    // The remover with a SpriteRenderer outlives its time and is destroyed on the step after it is
    // told it became invisible.
    Assert.True(debris);
    debris.OnBecameInvisible();
    Host.Step();
    Assert.False(debris);
  }
}
