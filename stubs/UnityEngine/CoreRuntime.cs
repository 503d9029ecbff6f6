// Stand-in for Unity's player loop: the host side that the example host and the tests drive. It keeps the live
// objects, calls the script messages by name as Unity does (Awake, OnEnable, Start, FixedUpdate, Update,
// LateUpdate, OnGUI, OnDisable, OnDestroy, OnLevelWasLoaded, OnMouse*), runs Invoke and coroutines in scaled time,
// destroys at the end of the frame and loads scenes through builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public static class Host
  {
    public const float FrameTime = 1f / 60f;
    public static readonly List<string> output = new List<string>();
    public static readonly List<string> errors = new List<string>();
    public static bool echo = true;
    public static bool quitRequested;
    public static string deviceModel = "PC";

    static readonly List<GameObject> objects = new List<GameObject>();
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static readonly List<string> sceneOrder = new List<string>();
    static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
    static readonly List<Coroutine> coroutines = new List<Coroutine>();
    static readonly List<(Object target, float due)> destroyQueue = new List<(Object, float)>();
    static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
    static int buildDepth;
    static float fixedAccumulator;
    static string pendingScene;
    static AsyncOperation pendingOperation;
    static GameObject mouseTarget;
    internal static bool inFixedUpdate;

    public static void Print(string line)
    {
      output.Add(line);
      if (echo) Console.WriteLine(line);
    }

    /// <summary>Empties the world: objects, scenes, timers, input, time, screen and the in-memory PlayerPrefs.</summary>
    public static void Reset()
    {
      foreach (GameObject go in objects)
      {
        go.destroyed = true;
        foreach (Component c in go.components) c.destroyed = true;
      }
      objects.Clear();
      built.Clear();
      scenes.Clear();
      sceneOrder.Clear();
      invokes.Clear();
      coroutines.Clear();
      destroyQueue.Clear();
      output.Clear();
      errors.Clear();
      buildDepth = 0;
      fixedAccumulator = 0;
      pendingScene = null;
      pendingOperation = null;
      mouseTarget = null;
      quitRequested = false;
      Time.Reset();
      Input.Reset();
      Screen.width = 1280;
      Screen.height = 800;
      Application.loadedLevelName = "";
      PlayerPrefs.Load(PlayerPrefs.file);
    }

    internal static void Register(GameObject go)
    {
      objects.Add(go);
      if (buildDepth > 0) built.Add(go);
    }

    static readonly List<GameObject> built = new List<GameObject>();

    public static IEnumerable<GameObject> LiveObjects()
    {
      return objects.Where(go => !go.destroyed && !go.isPrefab).ToList();
    }

    /// <summary>Runs a builder the way Unity loads a scene: Awake and OnEnable run once every object is built.</summary>
    public static void Build(Action build)
    {
      buildDepth++;
      try
      {
        build();
      }
      finally
      {
        buildDepth--;
      }
      if (buildDepth > 0) return;
      List<GameObject> made = built.ToList();
      built.Clear();
      foreach (GameObject go in made) if (!go.destroyed && !go.isPrefab && go.activeInHierarchy) Activate(go, false);
    }

    /// <summary>Keeps an object and its children out of the scene, as a prefab asset that Instantiate copies.</summary>
    public static GameObject Prefab(GameObject go)
    {
      go.isPrefab = true;
      go.keptOnLoad = true;
      foreach (Transform child in go.transform) Prefab(child.gameObject);
      return go;
    }

    public static void RegisterScene(string name, Action build)
    {
      scenes[name] = build;
      if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
    }

    internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

    internal static AsyncOperation RequestLoad(string name)
    {
      pendingScene = name;
      pendingOperation = new AsyncOperation();
      return pendingOperation;
    }

    /// <summary>Loads a scene at once: every object not kept by DontDestroyOnLoad goes, and the scene's builder runs.</summary>
    public static void LoadScene(string name)
    {
      if (!scenes.TryGetValue(name, out Action build))
      {
        Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        return;
      }
      Print("[scene] " + name);
      foreach (GameObject go in LiveObjects().Where(o => o.transform.parent == null && !o.transform.root.gameObject.keptOnLoad)) DestroyNow(go);
      Application.loadedLevelName = name;
      Time.timeSinceLevelLoad = 0;
      Build(build);
      int index = SceneIndex(name);
      foreach (GameObject go in LiveObjects()) foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Call(c, "OnLevelWasLoaded", index, true);
    }

    // ---- lifecycle ----

    internal static Component AddComponent(GameObject go, Type type)
    {
      foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
      {
        if (go.GetComponent(required.m_Type0) == null) AddComponent(go, required.m_Type0);
      }
      Component c = (Component)Activator.CreateInstance(type, true);
      SceneDefaults(c, 0);
      c.owner = go;
      go.components.Add(c);
      if (buildDepth == 0 && !go.isPrefab && go.activeInHierarchy) Wake(c);
      return c;
    }

    /// <summary>What a scene gives a serialized field that the scene leaves empty: "" for strings, empty arrays and lists, a new serializable object.</summary>
    static void SceneDefaults(object target, int depth)
    {
      for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
      {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly;
          if (!serialized || f.GetValue(target) != null) continue;
          Type ft = f.FieldType;
          if (ft == typeof(string)) f.SetValue(target, "");
          else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
          else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
          else if (depth < 4 && ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
          {
            object value = Activator.CreateInstance(ft);
            SceneDefaults(value, depth + 1);
            f.SetValue(target, value);
          }
        }
      }
    }

    static void Wake(Component c)
    {
      if (c.destroyed) return;
      if (!c.awoken)
      {
        c.awoken = true;
        if (c is MonoBehaviour) Call(c, "Awake", null, false);
      }
      if (!c.destroyed && c is Behaviour b && b.enabled && !c.enableNotified && c.owner.activeInHierarchy)
      {
        c.enableNotified = true;
        if (c is MonoBehaviour) Call(c, "OnEnable", null, false);
      }
    }

    static void Sleep(Component c)
    {
      if (c.enableNotified)
      {
        c.enableNotified = false;
        if (c is MonoBehaviour) Call(c, "OnDisable", null, false);
      }
    }

    static void Activate(GameObject go, bool recurseOnly)
    {
      if (!go.activeInHierarchy) return;
      foreach (Component c in go.components.ToArray()) Wake(c);
      foreach (Transform child in go.transform) Activate(child.gameObject, recurseOnly);
    }

    static void Deactivate(GameObject go)
    {
      foreach (Component c in go.components.ToArray()) Sleep(c);
      StopCoroutines(null, co => co.owner.owner == go);
      foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
    }

    internal static void ActiveChanged(GameObject go, bool wasActive, bool reparented = false)
    {
      if (buildDepth > 0 || go.isPrefab || wasActive == go.activeInHierarchy) return;
      if (go.activeInHierarchy) Activate(go, false);
      else Deactivate(go);
    }

    internal static void EnabledChanged(Behaviour b)
    {
      if (buildDepth > 0 || b.owner == null || b.owner.isPrefab || !b.owner.activeInHierarchy || !b.awoken) return;
      if (b.enabled) Wake(b);
      else Sleep(b);
    }

    internal static void ScheduleDestroy(Object obj, float t)
    {
      destroyQueue.Add((obj, t > 0 ? Time.time + t : -1f));
    }

    internal static void DestroyNow(Object obj)
    {
      if (obj.destroyed) return;
      if (obj is GameObject go)
      {
        foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
        if (go.activeInHierarchy) Deactivate(go);
        foreach (Component c in go.components.ToArray()) if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy", null, false);
        foreach (Component c in go.components) c.destroyed = true;
        go.transform.parent?.children.Remove(go.transform);
        go.destroyed = true;
        go.transform.destroyed = true;
        objects.Remove(go);
      }
      else if (obj is Transform t)
      {
        DestroyNow(t.gameObject);
      }
      else if (obj is Component c)
      {
        if (c.owner.activeInHierarchy) Sleep(c);
        if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy", null, false);
        c.destroyed = true;
        c.owner.components.Remove(c);
        StopCoroutines(c as MonoBehaviour, co => true);
      }
      else
      {
        obj.destroyed = true;
      }
      invokes.RemoveAll(i => i.owner.destroyed);
    }

    // ---- messages by name ----

    static MethodInfo[] Methods(Type type, string name)
    {
      if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
      found = new MethodInfo[0];
      for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
      {
        MethodInfo[] declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
          .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
        if (declared.Length > 0)
        {
          // A base method that this level overrides is the same message; the runtime type's body runs once.
          found = declared;
          break;
        }
      }
      methodCache[(type, name)] = found;
      return found;
    }

    static object Argument(ParameterInfo p, object value, out bool fits)
    {
      fits = true;
      if (value == null) { fits = !p.ParameterType.IsValueType; return null; }
      if (p.ParameterType.IsInstanceOfType(value)) return value;
      if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(p.ParameterType) && !p.ParameterType.IsEnum)
      {
        try { return Convert.ChangeType(value, p.ParameterType); } catch (Exception) { }
      }
      fits = false;
      return null;
    }

    /// <summary>Calls a message on one component by name; a returned IEnumerator runs as a coroutine. False when it has no such method.</summary>
    internal static bool Call(Component c, string name, object value, bool hasArg)
    {
      object result;
      if (!TryInvoke(c, name, value, hasArg, out result)) return false;
      if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, name);
      return true;
    }

    internal static object Invoke(Component c, string name, object value, bool hasArg)
    {
      TryInvoke(c, name, value, hasArg, out object result);
      return result;
    }

    static bool TryInvoke(Component c, string name, object value, bool hasArg, out object result)
    {
      result = null;
      MethodInfo chosen = null;
      object[] args = null;
      foreach (MethodInfo m in Methods(c.GetType(), name))
      {
        ParameterInfo[] ps = m.GetParameters();
        if (ps.Length == 1 && hasArg)
        {
          object a = Argument(ps[0], value, out bool fits);
          if (fits && (chosen == null || args.Length == 0)) { chosen = m; args = new[] { a }; }
        }
        else if (ps.Length == 0 && chosen == null)
        {
          chosen = m;
          args = new object[0];
        }
      }
      if (chosen == null) return false;
      try
      {
        result = chosen.Invoke(c, args);
      }
      catch (TargetInvocationException e)
      {
        Exception inner = e.InnerException ?? e;
        errors.Add(inner.ToString());
        Print(inner.GetType().Name + ": " + inner.Message + " (" + c.GetType().Name + "." + name + ")");
      }
      return true;
    }

    // ---- Invoke and coroutines ----

    internal static void AddInvoke(MonoBehaviour owner, string method, float time)
    {
      invokes.Add((owner, method, Time.time + time));
    }

    internal static void CancelInvokes(MonoBehaviour owner, string method)
    {
      invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
    {
      Coroutine co = new Coroutine(owner, routine, methodName);
      if (!owner.isActiveAndEnabled && owner.owner != null && !owner.owner.activeInHierarchy)
      {
        Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
        co.done = true;
        return co;
      }
      coroutines.Add(co);
      Resume(co);
      return co;
    }

    internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
    {
      foreach (Coroutine co in coroutines.Where(co => (ReferenceEquals(owner, null) || ReferenceEquals(co.owner, owner)) && which(co)).ToList())
      {
        co.done = true;
        coroutines.Remove(co);
      }
    }

    static void Resume(Coroutine co)
    {
      while (!co.done)
      {
        IEnumerator top = co.stack.Peek();
        bool more;
        try
        {
          more = top.MoveNext();
        }
        catch (Exception e)
        {
          errors.Add(e.ToString());
          Print(e.GetType().Name + ": " + e.Message + " (coroutine of " + co.owner.GetType().Name + ")");
          more = false;
          co.stack.Clear();
        }
        if (!more)
        {
          if (co.stack.Count > 0) co.stack.Pop();
          if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
          continue;
        }
        object y = top.Current;
        if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
        co.wait = y;
        co.frame = Time.frameCount;
        co.due = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
        return;
      }
    }

    static bool Ready(Coroutine co, bool endOfFrame)
    {
      object y = co.wait;
      if (y is WaitForEndOfFrame) return endOfFrame;
      if (endOfFrame) return false;
      if (y is WaitForSeconds) return Time.time >= co.due;
      if (y is Coroutine inner) return inner.done;
      if (y is AsyncOperation op) return op.isDone;
      return Time.frameCount > co.frame;
    }

    static void RunCoroutines(bool endOfFrame)
    {
      foreach (Coroutine co in coroutines.ToList())
      {
        if (co.done) continue;
        if (co.owner.destroyed || co.owner.owner == null || !co.owner.owner.activeInHierarchy) { StopCoroutines(co.owner, c => c == co); continue; }
        if (Ready(co, endOfFrame)) Resume(co);
      }
    }

    static void RunInvokes()
    {
      foreach (var i in invokes.Where(i => Time.time >= i.due).ToList())
      {
        if (!invokes.Remove(i)) continue;
        if (i.owner.destroyed) continue;
        if (!Call(i.owner, i.method, null, false))
        {
          Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
        }
      }
    }

    // ---- the frame ----

    static void Broadcast(string message, Func<Component, bool> when)
    {
      foreach (GameObject go in LiveObjects())
      {
        foreach (Component c in go.components.ToArray())
        {
          if (c is MonoBehaviour mb && !c.destroyed && mb.isActiveAndEnabled && when(c)) Call(c, message, null, false);
        }
      }
    }

    /// <summary>Runs frames of 1/60 s: Start, FixedUpdate, input messages, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame.</summary>
    public static void Step(int frames = 1)
    {
      for (int i = 0; i < frames && !quitRequested; i++)
      {
        Time.Advance(FrameTime);
        for (int pass = 0; pass < 10; pass++)
        {
          List<Component> starting = LiveObjects().SelectMany(go => go.components.ToArray())
            .Where(c => c is MonoBehaviour mb && !c.started && c.awoken && mb.isActiveAndEnabled).ToList();
          if (starting.Count == 0) break;
          foreach (Component c in starting)
          {
            if (c.destroyed || c.started || !((MonoBehaviour)c).isActiveAndEnabled) continue;
            c.started = true;
            Call(c, "Start", null, false);
          }
        }
        fixedAccumulator += Time.deltaTime;
        inFixedUpdate = true;
        while (fixedAccumulator >= Time.fixedDeltaTime)
        {
          fixedAccumulator -= Time.fixedDeltaTime;
          Broadcast("FixedUpdate", c => c.started);
        }
        inFixedUpdate = false;
        MouseMessages();
        Broadcast("Update", c => c.started);
        RunInvokes();
        RunCoroutines(false);
        Broadcast("LateUpdate", c => c.started);
        Broadcast("OnGUI", c => c.started);
        RunCoroutines(true);
        EndOfFrame();
        Input.EndFrame();
      }
    }

    public static void RunSeconds(float seconds)
    {
      Step(Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime)));
    }

    static void EndOfFrame()
    {
      foreach (var d in destroyQueue.Where(d => d.due <= Time.time).ToList())
      {
        destroyQueue.Remove(d);
        DestroyNow(d.target);
      }
      if (pendingScene != null)
      {
        string name = pendingScene;
        AsyncOperation op = pendingOperation;
        pendingScene = null;
        LoadScene(name);
        op.isDone = true;
      }
    }

    // ---- input that the host gives ----

    static void MouseMessages()
    {
      // The object receiving these messages is the one passed to MouseDown, with no raycast
      // against colliders as Unity makes; OnMouseUpAsButton also follows every release even if the
      // pointer has moved off, where Unity sends it only for a release over the same collider.
      if (mouseTarget == null) return;
      if (Input.GetMouseButtonDown(0)) SendTo(mouseTarget, "OnMouseDown");
      else if (Input.GetMouseButtonUp(0))
      {
        GameObject target = mouseTarget;
        mouseTarget = null;
        SendTo(target, "OnMouseUp");
        SendTo(target, "OnMouseUpAsButton");
      }
      else if (Input.GetMouseButton(0)) SendTo(mouseTarget, "OnMouseDrag");
    }

    static void SendTo(GameObject go, string message)
    {
      if (go != null && go.activeInHierarchy) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The screen point where an object stands, through the main camera (the screen centre without one).</summary>
    public static Vector3 ScreenPointOf(GameObject go)
    {
      Camera cam = Camera.main;
      Vector3 p = cam != null ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
      return new Vector3(p.x, p.y, 0);
    }

    /// <summary>Presses the mouse button over an object for the next frame: Unity sends it OnMouseDown, then OnMouseDrag while held.</summary>
    public static void MouseDown(GameObject go)
    {
      mouseTarget = go;
      Input.mousePosition = ScreenPointOf(go);
      Input.SetMouseButton(0, true);
    }

    /// <summary>Moves the pointer (held or not) to a screen point.</summary>
    public static void MouseMove(Vector3 screenPoint) { Input.mousePosition = screenPoint; }

    /// <summary>Releases the mouse button in the next frame: OnMouseUp goes to the object that was pressed.</summary>
    public static void MouseUp() { Input.SetMouseButton(0, false); }

    /// <summary>A press and release on an object, one frame each.</summary>
    public static void Click(GameObject go)
    {
      MouseDown(go);
      Step();
      MouseUp();
      Step();
    }

    /// <summary>A key (or a named input button when the name is not a KeyCode) held down for one frame.</summary>
    public static void PressKey(KeyCode key)
    {
      Input.SetKey(key, true);
      Step();
      Input.SetKey(key, false);
    }

    public static void PressButton(string button)
    {
      Input.SetButton(button, true);
      Step();
      Input.SetButton(button, false);
    }

    /// <summary>A tap at a screen point: a touch that begins in one frame and ends in the next.</summary>
    public static void Tap(Vector3 screenPoint)
    {
      Input.touches = new[] { new Touch { position = screenPoint, phase = TouchPhase.Began } };
      Input.mousePosition = screenPoint;
      Input.SetMouseButton(0, true);
      Step();
      Input.touches = new[] { new Touch { position = screenPoint, phase = TouchPhase.Ended } };
      Input.SetMouseButton(0, false);
      Step();
      Input.touches = new Touch[0];
    }

    // ---- Instantiate ----

    internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
    {
      GameObject source = original as GameObject ?? ((Component)original).gameObject;
      Dictionary<Object, Object> map = new Dictionary<Object, Object>();
      GameObject copy = null;
      Build(() =>
      {
        copy = CloneTree(source, map);
        copy.name = source.name + "(Clone)";
        foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
        if (parent != null) copy.transform.SetParent(parent, false);
        if (position.HasValue) copy.transform.position = position.Value;
        if (rotation.HasValue) copy.transform.rotation = rotation.Value;
      });
      return map[original];
    }

    static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
    {
      GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
      copy.activeFlag = source.activeFlag;
      map[source] = copy;
      map[source.transform] = copy.transform;
      copy.transform.localPosition = source.transform.localPosition;
      copy.transform.localRotation = source.transform.localRotation;
      copy.transform.localScale = source.transform.localScale;
      foreach (Component c in source.components)
      {
        if (c.destroyed) continue;
        Component made = (Component)Activator.CreateInstance(c.GetType(), true);
        made.owner = copy;
        copy.components.Add(made);
        map[c] = made;
      }
      foreach (Transform child in source.transform)
      {
        GameObject childCopy = CloneTree(child.gameObject, map);
        childCopy.transform.SetParent(copy.transform, false);
      }
      return copy;
    }

    static object Remap(object value, Dictionary<Object, Object> map)
    {
      if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
      if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
      {
        Array copy = (Array)a.Clone();
        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
        return copy;
      }
      return value;
    }

    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
    {
      for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
      {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          // Every writable field is copied, private unserialized ones included, and a list or
          // plain serializable object is shared with the source rather than duplicated; Unity's
          // Instantiate copies only serialized data and gives the clone its own copies of such
          // values.
          if (!f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
        }
      }
    }
  }

  /// <summary>A running coroutine: its stack of nested enumerators and what it waits for.</summary>
  public sealed class Coroutine : YieldInstruction
  {
    internal readonly MonoBehaviour owner;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done;
    internal object wait;
    internal int frame;
    internal float due;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
    {
      this.owner = owner;
      stack.Push(routine);
    }
  }

  public class YieldInstruction { }

  public sealed class WaitForSeconds : YieldInstruction
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  public sealed class WaitForEndOfFrame : YieldInstruction { }

  public class AsyncOperation : YieldInstruction
  {
    public bool isDone { get; internal set; }

    /// <summary>
    /// Reads 0.9 for the whole wait and 1 once the load has run at the end of the frame, whereas
    /// Unity's value climbs from 0 while the scene loads in the background.
    /// </summary>
    public float progress { get { return isDone ? 1f : 0.9f; } }
  }

  public static class Time
  {
    static float scaledDelta;

    public static float time { get; private set; }
    public static float unscaledTime { get; private set; }
    public static float timeSinceLevelLoad { get; internal set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float deltaTime { get { return Host.inFixedUpdate ? fixedDeltaTime : scaledDelta; } }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float timeScale { get; set; } = 1f;
    public static int frameCount { get; private set; }

    /// <summary>
    /// Each host frame adds exactly 1/60 s times timeScale, so time follows the count of stepped
    /// frames rather than the real clock as in Unity; at timeScale 0.5 one frame adds about 0.0083
    /// s.
    /// </summary>
    internal static void Advance(float frame)
    {
      unscaledDeltaTime = frame;
      scaledDelta = frame * timeScale;
      unscaledTime += frame;
      time += scaledDelta;
      timeSinceLevelLoad += scaledDelta;
      frameCount++;
    }

    internal static void Reset()
    {
      time = unscaledTime = timeSinceLevelLoad = unscaledDeltaTime = scaledDelta = 0;
      timeScale = 1f;
      fixedDeltaTime = 0.02f;
      frameCount = 0;
    }
  }
}
