/*
 * Turns typed lines into simulated input for the Host. Start resets the host, registers the scene
 * builders, loads a scene and runs one second of frames before any command is read. Execute splits
 * a line on spaces and picks the action by its first word. After each input it runs a second of
 * frames so the game reacts before the next line. Targets are found by active object name, and
 * Show prints the live hierarchy using TextOf.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>The typed commands: each turns into the clicks, key presses and frames that Unity would give.</summary>
public static class Commands
{
  public static void Start(string scene)
  {
    Host.Reset();
    Scenes.RegisterAll();
    Host.LoadScene(scene);
    // Runs one second of frames, so the scene's startup frames have passed before the first
    // command.
    Host.RunSeconds(1f);
  }

  /// <summary>
  /// InvariantCulture makes "0.5" parse the same under any locale; text that is not a number throws
  /// FormatException.
  /// </summary>
  static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

  static GameObject Target(string name)
  {
    GameObject go = GameObject.Find(name);
    if (go == null) Host.Print("no active object named " + name);
    return go;
  }

  /// <summary>Runs one command line; false for quit.</summary>
  public static bool Execute(string line)
  {
    string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
    // A blank line does nothing and keeps input going.
    if (words.Length == 0) return true;
    string rest = string.Join(" ", words.Skip(1));
    GameObject go;
    switch (words[0])
    {
      case "quit":
        return false;
      case "wait":
        Host.RunSeconds(Number(words[1]));
        return true;
      case "screen":
        Screen.width = (int)Number(words[1]);
        Screen.height = (int)Number(words[2]);
        Host.RunSeconds(1f);
        return true;
      case "show":
        Show();
        return true;
      case "key":
        KeyCode key;
        // Parsing ignores case, so "key escape" presses KeyCode.Escape; a name that is not a
        // KeyCode goes to PressButton instead.
        if (Enum.TryParse(rest, true, out key)) Host.PressKey(key);
        else Host.PressButton(rest);
        Host.RunSeconds(1f);
        return true;
      case "click":
        if ((go = Target(rest)) == null) return true;
        UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
        // A Unity UI Button has its listeners invoked directly; any other object gets a host
        // click.
        if (button != null) button.onClick.Invoke();
        else Host.Click(go);
        Host.RunSeconds(1f);
        return true;
      case "touch":
        if ((go = Target(rest)) == null) return true;
        Host.Tap(Host.ScreenPointOf(go));
        Host.RunSeconds(1f);
        return true;
      case "drag":
        // The name is every word between the command and the last word, so "drag Music Slider -1"
        // drags "Music Slider" by -1.
        if ((go = Target(string.Join(" ", words.Skip(1).Take(words.Length - 2)))) == null) return true;
        Drag(go, Number(words[words.Length - 1]));
        Host.RunSeconds(1f);
        return true;
      default:
        Host.Print("commands: click NAME, drag NAME DX, key NAME, touch NAME, wait SECONDS, screen W H, show, quit");
        return true;
    }
  }

  /// <summary>Press on the object, move the pointer DX world units along x over a few frames, release.</summary>
  static void Drag(GameObject go, float dx)
  {
    Vector3 start = go.transform.position;
    Host.MouseDown(go);
    // Stepping after the press gives it a frame of its own before any movement.
    Host.Step();
    for (int i = 1; i <= 10; i++)
    {
      // Ten equal steps: with dx = 2 the pointer sits 0.2, 0.4 … 2.0 units right of the start.
      Vector3 p = start + new Vector3(dx * i / 10f, 0, 0);
      Host.MouseMove(Camera.main != null ? Camera.main.WorldToScreenPoint(p) : p);
      Host.Step();
    }
    Host.MouseUp();
    Host.Step();
  }

  public static string TextOf(GameObject go)
  {
    // The first text component found in this order wins.
    TextMesh mesh = go.GetComponent<TextMesh>();
    if (mesh != null) return mesh.text;
    TMP_Text tmp = go.GetComponent<TMP_Text>();
    if (tmp != null) return tmp.text;
    EasyFontTextMesh easy = go.GetComponent<EasyFontTextMesh>();
    if (easy != null) return easy.Text;
    UnityEngine.UI.Text ui = go.GetComponent<UnityEngine.UI.Text>();
    if (ui != null) return ui.text;
    GUIText gui = go.GetComponent<GUIText>();
    return gui != null ? gui.text : null;
  }

  /// <summary>The loaded scene and every active object, indented under its parent, with position and text.</summary>
  static void Show()
  {
    Host.Print("scene " + Application.loadedLevelName);
    foreach (GameObject root in Host.LiveObjects().Where(o => o.transform.parent == null && o.activeInHierarchy)) Show(root, 1);
  }

  static void Show(GameObject go, int depth)
  {
    Vector3 p = go.transform.position;
    string text = TextOf(go);
    Host.Print(new string(' ', depth * 2) + go.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z)
      + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\""));
    var children = go.transform.Cast<Transform>().Where(c => c.gameObject.activeInHierarchy).GroupBy(c => c.name);
    foreach (var group in children)
    {
      // Four or more same-named childless siblings collapse to one line, such as five leaf "Star"
      // children printing "Star x5".
      if (group.Count() > 3 && group.All(c => c.childCount == 0)) Host.Print(new string(' ', depth * 2 + 2) + group.Key + " x" + group.Count());
      else foreach (Transform child in group) Show(child.gameObject, depth + 1);
    }
  }
}
