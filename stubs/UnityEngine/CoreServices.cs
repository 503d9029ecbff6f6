// Stand-in for Unity's player services: Input (set by the host), Screen, Application (scene loading through the
// host's builders), SceneManager, PlayerPrefs (kept in a file when the host names one), Debug, SystemInfo and the
// inspector attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
  public enum KeyCode
  {
    Return = 13, Escape = 27, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278,
    F1 = 282, F2, Menu = 319, JoystickButton0 = 330, JoystickButton1
  }

  public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

  public struct Touch
  {
    public Vector2 position { get; set; }
    public TouchPhase phase { get; set; }
  }

  public static class Input
  {
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
    static readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsDown = new HashSet<string>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

    public static Vector3 mousePosition { get; set; }
    public static Touch[] touches { get; set; } = new Touch[0];
    public static int touchCount { get { return touches.Length; } }
    public static string[] joystickNames = new string[0];

    public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

    /// <summary>
    /// A button name the host has not pressed gives false here, whereas Unity throws an
    /// ArgumentException for a button not defined in the Input Manager.
    /// </summary>
    public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }

    /// <summary>
    /// Returns exactly the value the host set, with none of the sensitivity and gravity smoothing
    /// Unity applies to key-driven axes; an axis never set gives 0 here, where Unity throws for an
    /// axis not defined in the Input Manager.
    /// </summary>
    public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

    public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }

    public static bool GetMouseButton(int button) { return mouseHeld[button]; }

    public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

    public static string[] GetJoystickNames() { return joystickNames; }

    public static void SetKey(KeyCode key, bool pressed)
    {
      if (pressed && held.Add(key)) down.Add(key);
      if (!pressed) held.Remove(key);
    }

    public static void SetButton(string buttonName, bool pressed)
    {
      if (pressed && buttonsHeld.Add(buttonName)) buttonsDown.Add(buttonName);
      if (!pressed) buttonsHeld.Remove(buttonName);
    }

    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

    public static void SetMouseButton(int button, bool pressed)
    {
      if (pressed && !mouseHeld[button]) mouseDown[button] = true;
      if (!pressed && mouseHeld[button]) mouseUp[button] = true;
      mouseHeld[button] = pressed;
    }

    internal static void EndFrame()
    {
      down.Clear();
      buttonsDown.Clear();
      Array.Clear(mouseDown, 0, 3);
      Array.Clear(mouseUp, 0, 3);
    }

    internal static void Reset()
    {
      EndFrame();
      held.Clear();
      buttonsHeld.Clear();
      axes.Clear();
      Array.Clear(mouseHeld, 0, 3);
      mousePosition = Vector3.zero;
      touches = new Touch[0];
      joystickNames = new string[0];
    }
  }

  public static class Screen
  {
    public static int width = 1280;
    public static int height = 800;
    public static bool fullScreen = true;
  }

  public static class SystemInfo
  {
    public static string deviceModel { get { return Host.deviceModel; } }
  }

  public static class Application
  {
    public static string loadedLevelName { get; internal set; } = "";
    public static string identifier = "com.DefaultCompany.GARRETRA";
    public static string productName = "GARRETRA";
    public static int targetFrameRate = -1;

    /// <summary>Loads at the end of the frame, as Unity does.</summary>
    public static void LoadLevel(string name) { Host.RequestLoad(name); }

    public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name); }

    public static void Quit()
    {
      Host.Print("[quit]");
      Host.quitRequested = true;
    }

    public static void OpenURL(string url) { Host.Print("[url] " + url); }
  }

  public static class Debug
  {
    public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }

    public static void LogError(object message) { Log(message); }
  }

  /// <summary>Keys kept in memory, and in a file between runs when <see cref="file"/> is set by the host.</summary>
  public static class PlayerPrefs
  {
    public static string file;
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    internal static void Load(string path)
    {
      values.Clear();
      file = path;
      if (path == null || !File.Exists(path)) return;
      foreach (string line in File.ReadAllLines(path))
      {
        string[] parts = line.Split('\t');
        if (parts.Length < 3) continue;
        string text = Uri.UnescapeDataString(parts[2]);
        values[Uri.UnescapeDataString(parts[0])] = parts[1] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
          : parts[1] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
      }
    }

    public static void Save()
    {
      if (file == null) return;
      File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s")
        + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
    }

    static void Set(string key, object value)
    {
      values[key] = value;
      // Each change is written to the file at once, whereas Unity writes PlayerPrefs to disk on
      // Save or when the application quits.
      Save();
    }

    public static void SetInt(string key, int value) { Set(key, value); }

    public static void SetFloat(string key, float value) { Set(key, value); }

    public static void SetString(string key, string value) { Set(key, value); }

    public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

    public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

    public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

    public static bool HasKey(string key) { return values.ContainsKey(key); }

    public static void DeleteKey(string key)
    {
      values.Remove(key);
      Save();
    }

  }

  [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
  [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
  [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute
  {
    public readonly Type m_Type0;

    public RequireComponent(Type type) { m_Type0 = type; }
  }




}

namespace UnityEngine.Serialization
{
  // The scripts import this namespace but use none of its attributes.
}

namespace UnityEngine.SceneManagement
{
  // The scripts import this namespace but load scenes through Application.
}

namespace UnityEngine
{
  public class UnityException : Exception
  {
    public UnityException(string message) : base(message) { }
  }
}
