using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with in-memory PlayerPrefs and no echo.</summary>
public abstract class EngineTest
{
  protected EngineTest()
  {
    PlayerPrefs.file = null;
    Host.Reset();
    Host.echo = false;
  }

  /// <summary>
  /// A scene object with its components, woken as a loaded scene wakes them; the given components come
  /// before the tested one, so its Awake finds them.
  /// </summary>
  protected static T Make<T>(string name = null, params System.Type[] with) where T : Component
  {
    T made = null;
    Host.Build(() => made = new GameObject(name ?? typeof(T).Name, with).AddComponent<T>());
    return made;
  }

  protected static bool Printed(string text) { return Host.output.Exists(l => l.Contains(text)); }
}
