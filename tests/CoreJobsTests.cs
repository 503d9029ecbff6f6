/*
 * Tests the static game event hub and the pooled sound player. The event tests first reset the
 * shared static state, clearing the wait list and removing delegates, and detach their handlers at
 * the end, because GameEventManager's fields outlive a single test. The sound test builds a
 * SoundFxManager through Make and advances simulated time with Host to watch sources finish, free
 * up and resume.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameEventManagerTests : EngineTest
{
  [Fact]
  public void AllStartedFiresOnceTheLastWaitedObjectReports()
  {
    GameObject board = new GameObject("Board"), hud = new GameObject("Hud");
    List<GameObject> fired = new List<GameObject>();
    // Records each object the all-started event passes, so the test can count firings: none after
    // the first report, one after the second.
    GameEventManager.MonoStartedEvent handler = go => fired.Add(go);
    // Clearing the static wait list stops objects registered by earlier tests from holding the
    // event back.
    GameEventManager.monoStartedEventObjectsToWaitFor = null;
    GameEventManager.MonoAllObjectWaitingHadBeenStarted += handler;
    try
    {
      GameEventManager.AddMonoObjectStartedToWaitFor(board);
      GameEventManager.AddMonoObjectStartedToWaitFor(hud);
      GameEventManager.TriggerMonoStartedEvent(board);
      Assert.Empty(fired);
      GameEventManager.TriggerMonoStartedEvent(hud);
      Assert.Single(fired);
    }
    finally
    {
      // Detaching in finally keeps this handler off the static event even when an assertion
      // throws.
      GameEventManager.MonoAllObjectWaitingHadBeenStarted -= handler;
    }
  }

  [Fact]
  public void TriggersSetTheStateAndTheActionTime()
  {
    int wins = 0;
    // Removing delegates before and after keeps other tests' handlers out of these events and
    // keeps this counter out of later tests.
    GameEventManager.RemoveAllDelegates();
    GameEventManager.GameOverWin += () => wins++;
    // After two simulated seconds Time.time is nonzero, so a default zero cannot pass the
    // timestamp check.
    Host.RunSeconds(2);
    GameEventManager.TriggerGameStart();
    Assert.Equal(GameEventManager.GameStatePlaying, GameEventManager.state);
    Assert.Equal(Time.time, GameEventManager.timeWhenGameActionStarted);
    GameEventManager.TriggerGamePause();
    Assert.Equal(GameEventManager.GameStatePlaying, GameEventManager.state);
    GameEventManager.TriggerGameOverWin();
    Assert.Equal(GameEventManager.GameStateGameOverWin, GameEventManager.state);
    Assert.Equal(1, wins);
    GameEventManager.TriggerGameOverLost();
    Assert.Equal(GameEventManager.GameStateGameOverLost, GameEventManager.state);
    GameEventManager.RemoveAllDelegates();
  }
}

public class SoundFxManagerTests : EngineTest
{
  [Fact]
  public void PoolPlaysRoundRobinSkipsLoopsAndKeepsSoundOff()
  {
    SoundFxManager sound = Make<SoundFxManager>("SoundFxManager");
    AudioClip click = new AudioClip("click", 0.5f), music = new AudioClip("music", 3f);
    // The pool holds 32 sources, and each is parented under the manager's transform.
    Assert.Equal(32, sound.audioSources.Length);
    Assert.All(sound.audioSources, s => Assert.Equal(sound.transform, s.transform.parent));

    // The loop takes index 0, and the two clicks take indexes 1 and 2 in turn.
    PooledAudioSource loop = sound.Loop(music);
    sound.Play(click);
    sound.Play(click);
    Assert.Same(sound.audioSources[0], loop);
    Assert.Equal(click, sound.audioSources[1].audioSource.clip);
    Assert.Equal(click, sound.audioSources[2].audioSource.clip);
    Assert.True(sound.IsPlaying(click));

    // The click lasts half a second, so one second later no click is playing and its source is
    // free again.
    Host.RunSeconds(1);
    Assert.False(sound.IsPlaying(click));
    Assert.True(sound.audioSources[1].isAvailable);

    // Sound off saves "false" under soundIsOn and stops the loop, and a later Play adds no output
    // line.
    sound.TurnOn(false);
    Assert.Equal("false", PlayerPrefs.GetString("soundIsOn"));
    Assert.False(loop.audioSource.isPlaying);
    int before = Host.output.Count;
    sound.Play(click);
    Assert.Equal(before, Host.output.Count);

    sound.TurnOn(true);
    Assert.True(loop.audioSource.isPlaying);

    // A source stopped mid-sound keeps the music it loops next.
    PooledAudioSource reused = sound.audioSources[5];
    reused.Play(click);
    reused.Stop();
    // The test expects a Play then Stop on this source not to cancel the loop, which is still
    // running and holding the source one second on.
    reused.Loop(music, 1f);
    Host.RunSeconds(1);
    Assert.True(reused.IsLooping() && !reused.isAvailable);
  }
}
