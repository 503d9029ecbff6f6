// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform,
// with Unity's null semantics for destroyed objects. The frame loop that drives them is in CoreRuntime.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    static int nextInstanceId;
    readonly int instanceId = ++nextInstanceId;
    internal bool destroyed;
    string objectName = "";

    public virtual string name { get { return objectName; } set { objectName = value; } }

    static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

    public static bool operator ==(Object a, Object b)
    {
      bool aNull = IsNull(a), bNull = IsNull(b);
      return (aNull || bNull) ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) { return !(a == b); }

    public static implicit operator bool(Object o) { return !IsNull(o); }

    public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

    public override int GetHashCode() { return instanceId; }

    public override string ToString() { return name + " (" + GetType().FullName + ")"; }

    public static void Destroy(Object obj) { Destroy(obj, 0f); }

    public static void Destroy(Object obj, float t)
    {
      if (!IsNull(obj)) Host.ScheduleDestroy(obj, t);
    }

    public static void DestroyImmediate(Object obj)
    {
      if (!IsNull(obj)) Host.DestroyNow(obj);
    }

    public static void DontDestroyOnLoad(Object target)
    {
      GameObject go = target as GameObject ?? (target as Component)?.gameObject;
      // Marks the root of the target's hierarchy, however deep the target sits; Unity keeps only
      // root objects (or components on them) and warns when given a child.
      if (go != null) go.transform.root.gameObject.keptOnLoad = true;
    }

    public static Object Instantiate(Object original) { return Host.Clone(original, null, null, null); }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation, null); }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Host.Clone(original, position, rotation, parent); }

    public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

    public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

    public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

    public static Object[] FindObjectsOfType(Type type)
    {
      List<Object> found = new List<Object>();
      foreach (GameObject go in Host.LiveObjects())
      {
        if (!go.activeInHierarchy) continue;
        if (type.IsInstanceOfType(go)) found.Add(go);
        foreach (Component c in go.components)
        {
          if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
        }
      }
      return found.ToArray();
    }
  }

  public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

  public sealed class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    internal bool keptOnLoad, isPrefab;
    internal bool activeFlag = true;
    readonly Transform ownTransform;

    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag not
    /// defined in the project is assigned.
    /// </summary>
    public string tag = "Untagged";
    public int layer;

    public GameObject() : this("New Game Object") { }

    public GameObject(string name, params Type[] components)
    {
      this.name = name;
      ownTransform = new Transform();
      ownTransform.Attach(this);
      Host.Register(this);
      foreach (Type t in components) AddComponent(t);
    }

    public Transform transform { get { return ownTransform; } }

    public GameObject gameObject { get { return this; } }

    public bool activeSelf { get { return activeFlag; } }

    public bool activeInHierarchy
    {
      get { return activeFlag && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value)
    {
      if (activeFlag == value) return;
      bool wasActive = activeInHierarchy;
      activeFlag = value;
      Host.ActiveChanged(this, wasActive);
    }

    /// <summary>
    /// A tag that is not defined just compares as false here; Unity also logs an error for it.
    /// </summary>
    public bool CompareTag(string t) { return tag == t; }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public Component AddComponent(Type type) { return Host.AddComponent(this, type); }

    public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

    public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

    public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

    public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

    public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

    public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
      List<T> found = new List<T>();
      CollectInChildren(this, includeInactive, found);
      return found.ToArray();
    }

    static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
    {
      if (!includeInactive && !go.activeInHierarchy) return;
      found.AddRange(go.GetComponents<T>());
      foreach (Transform child in go.transform) CollectInChildren(child.gameObject, includeInactive, found);
    }

    public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

    public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

    public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
      bool received = false;
      foreach (Component c in components.ToArray())
      {
        if (!c.destroyed && c is MonoBehaviour) received |= Host.Call(c, methodName, value, true);
      }
      if (!received && options == SendMessageOptions.RequireReceiver)
      {
        // This is logged as a plain message in this stub, where Unity logs it as an error.
        Debug.Log("SendMessage " + methodName + " has no receiver!");
      }
    }

    public static GameObject Find(string name)
    {
      // A leading slash is dropped, so "/Name" and "Name" search alike here; in Unity the slash
      // limits the search to root objects.
      string[] path = name.TrimStart('/').Split('/');
      foreach (GameObject go in Host.LiveObjects())
      {
        if (go.name != path[0] || !go.activeInHierarchy) continue;
        Transform t = path.Length > 1 ? go.transform.Find(string.Join("/", path.Skip(1))) : go.transform;
        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
      }
      return null;
    }

    public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
      // A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
      return Host.LiveObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }
  }

  public class Component : Object
  {
    internal GameObject owner;
    internal bool awoken, started, enableNotified;

    public GameObject gameObject { get { return owner; } }

    public Transform transform { get { return owner?.transform; } }

    public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

    public string tag { get { return owner.tag; } set { owner.tag = value; } }

    public bool CompareTag(string t) { return owner.tag == t; }

    public T GetComponent<T>() { return owner.GetComponent<T>(); }

    public Component GetComponent(Type type) { return owner.GetComponent(type); }

    public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

    public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

    public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }

    public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

    public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

    public void SendMessage(string methodName) { owner.SendMessage(methodName); }

    public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

    public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

    public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
  }

  public class Behaviour : Component
  {
    bool enabledFlag = true;

    public bool enabled
    {
      get { return enabledFlag; }
      set
      {
        if (enabledFlag == value) return;
        enabledFlag = value;
        Host.EnabledChanged(this);
      }
    }

    public bool isActiveAndEnabled { get { return enabledFlag && owner != null && owner.activeInHierarchy; } }
  }

  public class MonoBehaviour : Behaviour
  {
    public static void print(object message) { Debug.Log(message); }

    public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }

    public void CancelInvoke() { Host.CancelInvokes(this, null); }

    public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }

    public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

    public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

    public Coroutine StartCoroutine(string methodName, object value)
    {
      object result = Host.Invoke(this, methodName, value, value != null);
      return result is IEnumerator e ? Host.StartCoroutine(this, e, methodName) : null;
    }

    public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }
  }

  public class Transform : Component, IEnumerable
  {
    Vector3 localPos = Vector3.zero;
    Quaternion localRot = Quaternion.identity;
    Vector3 localScl = Vector3.one;
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    internal void Attach(GameObject go) { owner = go; }

    public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

    public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

    public Vector3 localScale { get { return localScl; } set { localScl = value; } }

    public Vector3 position
    {
      get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
      set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
      get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
      set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
    }

    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

    public Vector3 lossyScale
    {
      // Multiplies scales axis by axis and ignores rotation between parent and child; Unity's
      // value also reflects rotation when a rotated child sits under a parent that is not scaled
      // evenly.
      get { return parentTransform == null ? localScl : Mul(parentTransform.lossyScale, localScl); }
    }

    public Vector3 forward { get { return rotation * Vector3.forward; } }

    static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

    static Vector3 Div(Vector3 a, Vector3 b)
    {
      return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    public Vector3 TransformPoint(Vector3 point)
    {
      Vector3 p = localPos + localRot * Mul(localScl, point);
      return parentTransform == null ? p : parentTransform.TransformPoint(p);
    }

    public Vector3 InverseTransformPoint(Vector3 point)
    {
      Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
      return Div(Quaternion.Inverse(localRot) * (p - localPos), localScl);
    }

    public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

    public void SetParent(Transform newParent) { SetParent(newParent, true); }

    public void SetParent(Transform newParent, bool worldPositionStays)
    {
      Vector3 worldPos = position;
      Quaternion worldRot = rotation;
      Vector3 worldScale = lossyScale;
      bool wasActive = owner.activeInHierarchy;
      parentTransform?.children.Remove(this);
      parentTransform = newParent;
      newParent?.children.Add(this);
      if (worldPositionStays)
      {
        position = worldPos;
        rotation = worldRot;
        localScl = newParent == null ? worldScale : Div(worldScale, newParent.lossyScale);
      }
      if (wasActive != owner.activeInHierarchy) Host.ActiveChanged(owner, wasActive, true);
    }

    public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

    public int childCount { get { return children.Count; } }

    public Transform GetChild(int index) { return children[index]; }

    public Transform Find(string path)
    {
      Transform t = this;
      foreach (string part in path.Split('/'))
      {
        t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
        if (t == null) return null;
      }
      return t;
    }

    public IEnumerator GetEnumerator() { return children.Where(c => !c.destroyed).ToList().GetEnumerator(); }

    /// <summary>Moves along the object's own axes, as Unity's default Space.Self.</summary>
    public void Translate(Vector3 translation) { position = position + rotation * translation; }

    public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
  }
}
