// Stand-in for the iTween tweening plug-in: MoveTo, ScaleTo, PunchScale and ValueTo as the scripts call them.
using System;
using System.Collections;
using UnityEngine;

/// <summary>One running tween, a component on its target; the static methods start and stop them.</summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only eight ease curves exist here; iTween's own EaseType has many more, so a script that
    /// uses another one will not compile against this stub.
    /// </summary>
    public enum EaseType { linear, easeInSine, easeInExpo, easeOutExpo, easeInOutExpo, easeOutBack, easeInOutBack, easeOutElastic }
    /// <summary>
    /// iTween's LoopType also has loop; this stub has only none and pingPong.
    /// </summary>
    public enum LoopType { none, pingPong }

    enum Kind { Move, Scale, Punch, Value }

    Kind kind;
    Hashtable args;
    float[] from;
    float[] to;
    float time;
    float delay;
    float elapsed;
    bool unscaled;
    bool isColor;
    bool started;
    bool stopped;
    EaseType easeType;
    LoopType loopType;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // With an odd count the last argument is silently dropped here, whereas iTween's Hash logs
        // an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Hash("scale", scale, "time", time)); }

    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, Kind.Punch, args); }

    public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Punch, Hash("amount", amount, "time", time)); }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    /// <summary>Removes every tween on the object; their callbacks never fire. A punch goes back to its start.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Halt();
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        // A newer move, scale or punch on the same object replaces the older one of its kind.
        if (kind != Kind.Value)
        {
            foreach (iTween old in target.GetComponents<iTween>())
            {
                if (old.kind == kind)
                {
                    old.Halt();
                }
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        // Keys are matched without regard to case ("easeType" and "easetype" are the same key).
        tween.args = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in args)
        {
            tween.args[entry.Key] = entry.Value;
        }
        tween.time = tween.Number("time", 1f);
        tween.delay = tween.Number("delay", 0f);
        tween.unscaled = tween.args["ignoretimescale"] is bool b && b;
        tween.easeType = tween.args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
        tween.loopType = tween.args["looptype"] is LoopType l ? l : LoopType.none;
    }

    void Halt()
    {
        if (stopped)
        {
            return;
        }
        if (kind == Kind.Punch && started)
        {
            transform.localScale = ToVector(from);
        }
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!started)
        {
            started = true;
            Begin();
        }
        float p = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
        Apply(p);
        if (p < 1f)
        {
            return;
        }
        if (loopType == LoopType.pingPong)
        {
            float[] swap = from;
            from = to;
            to = swap;
            elapsed = delay;
            return;
        }
        stopped = true;
        Send("oncomplete", null);
        Destroy(this);
    }

    /// <summary>Reads the start value when the delay is over, and the end value from the arguments.</summary>
    void Begin()
    {
        switch (kind)
        {
            case Kind.Move:
                from = ToArray(transform.position);
                to = Target("position", from);
                break;
            case Kind.Scale:
                from = ToArray(transform.localScale);
                if (args["scale"] is float uniform)
                {
                    args["scale"] = new Vector3(uniform, uniform, uniform);
                }
                to = Target("scale", from);
                break;
            case Kind.Punch:
                from = ToArray(transform.localScale);
                to = Target("amount", new float[4]);
                break;
            default:
                isColor = args["from"] is Color;
                from = ToArray(args["from"]);
                to = ToArray(args["to"]);
                break;
        }
    }

    void Apply(float p)
    {
        float[] value = new float[4];
        for (int i = 0; i < 4; i++)
        {
            value[i] = kind == Kind.Punch
                ? from[i] + to[i] * Punch(p)
                : from[i] + (to[i] - from[i]) * Ease(easeType, p);
        }
        switch (kind)
        {
            case Kind.Move:
                transform.position = ToVector(value);
                break;
            case Kind.Scale:
            case Kind.Punch:
                transform.localScale = ToVector(value);
                break;
            default:
                Send("onupdate", isColor ? (object)new Color(value[0], value[1], value[2], value[3]) : value[0]);
                break;
        }
    }

    /// <summary>Sends the named callback to its target object (or to this tween's object).</summary>
    void Send(string key, object value)
    {
        if (!(args[key] is string method))
        {
            return;
        }
        GameObject receiver = args[key + "target"] as GameObject;
        if (receiver == null)
        {
            receiver = gameObject;
        }
        if (value == null)
        {
            receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    float Number(string key, float fallback)
    {
        return args[key] == null ? fallback : Convert.ToSingle(args[key]);
    }

    /// <summary>The vector under key, else the start; then "x", "y", "z" replace single parts.</summary>
    float[] Target(string key, float[] start)
    {
        float[] result = args[key] is Vector3 v ? ToArray(v) : (float[])start.Clone();
        string[] axes = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
        {
            if (args[axes[i]] != null)
            {
                result[i] = Convert.ToSingle(args[axes[i]]);
            }
        }
        return result;
    }

    static float[] ToArray(object value)
    {
        if (value is Vector3 v)
        {
            return new float[] { v.x, v.y, v.z, 0f };
        }
        if (value is Color c)
        {
            return new float[] { c.r, c.g, c.b, c.a };
        }
        return new float[] { Convert.ToSingle(value), 0f, 0f, 0f };
    }

    static Vector3 ToVector(float[] value)
    {
        return new Vector3(value[0], value[1], value[2]);
    }

    /// <summary>A shake that dies away: 0 at the start and exactly 0 at the end.</summary>
    static float Punch(float p)
    {
        return p >= 1f ? 0f : (1f - p) * MathF.Sin(p * MathF.PI * 4f);
    }

    static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        const float s2 = s * 1.525f;
        if (t <= 0f || t >= 1f)
        {
            return t <= 0f ? 0f : 1f;
        }
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
            case EaseType.easeInExpo: return MathF.Pow(2f, 10f * (t - 1f));
            case EaseType.easeOutExpo: return 1f - MathF.Pow(2f, -10f * t);
            case EaseType.easeInOutExpo: return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : 1f - MathF.Pow(2f, -20f * t + 10f) / 2f;
            case EaseType.easeOutBack: return 1f + (s + 1f) * MathF.Pow(t - 1f, 3f) + s * MathF.Pow(t - 1f, 2f);
            case EaseType.easeInOutBack:
                float u = 2f * t;
                return u < 1f
                    ? u * u * ((s2 + 1f) * u - s2) / 2f
                    : ((u - 2f) * (u - 2f) * ((s2 + 1f) * (u - 2f) + s2) + 2f) / 2f;
            default: return MathF.Pow(2f, -10f * t) * MathF.Sin((10f * t - 0.75f) * 2f * MathF.PI / 3f) + 1f;
        }
    }
}
