// Stand-in for the iTween tweening plugin: the calls the game makes, run as a component in the engine
// loop (time, delay, easetype, looptype, islocal; keys match whatever their case).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    /// <summary>Only the curves the game names, plus easeOutExpo, iTween's default.</summary>
    public enum EaseType
    {
        easeOutCubic, easeInOutCubic, easeOutQuart, easeInOutQuart, easeInSine, easeOutSine, easeInOutSine,
        easeOutExpo, linear, easeOutBack, easeInOutBack
    }

    public enum LoopType { none, loop, pingPong }

    enum Kind { Value, Move, Scale, Rotate, Color }

    static readonly List<iTween> live = new List<iTween>();

    Kind kind;
    Hashtable args;
    float time, delay, elapsed;
    EaseType ease;
    LoopType loop;
    bool isLocal, running, reverse, done, presetEnds;
    Vector3 from3, to3;
    object fromValue, toValue;
    Graphic[] graphics;
    Color[] fromColors, toColors;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        // A lone last argument is dropped silently here; iTween's Hash logs an error for an odd
        // count and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Value);
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);
    public static void ColorTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Color);
    public static void ColorTo(GameObject target, Color color, float time) => ColorTo(target, Hash("color", color, "time", time));
    public static void FadeTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Color);

    /// <summary>Puts the object at the given position now, then moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        args = Clean(args);
        bool local = args["islocal"] is bool b && b;
        Vector3 now = local ? target.transform.localPosition : target.transform.position;
        Vector3 start = Overlay(now, args, "position");
        if (local) target.transform.localPosition = start; else target.transform.position = start;
        Launch(target, args, Kind.Move, start, now);
    }

    /// <summary>Gives the object the given scale now, then scales it back to what it was.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        args = Clean(args);
        Vector3 now = target.transform.localScale;
        Vector3 start = Overlay(now, args, "scale");
        target.transform.localScale = start;
        Launch(target, args, Kind.Scale, start, now);
    }

    public static void Stop(GameObject target) => Stop(target, false);

    public static void Stop(GameObject target, bool includechildren)
    {
        live.RemoveAll(t => t == null);
        foreach (var t in live.ToArray())
            if (t.gameObject == target || (includechildren && IsBelow(t.transform, target.transform))) t.Dispose();
    }

    static bool IsBelow(Transform t, Transform ancestor)
    {
        for (Transform p = t.parent; p != null; p = p.parent)
            if (p == ancestor) return true;
        return false;
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, Vector3? from = null, Vector3? to = null)
    {
        args = Clean(args);
        live.RemoveAll(t => t == null);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // Only time sets the length here: a speed key, which iTween turns into a time from the
        // distance, is ignored, as are path, orienttopath and looktarget.
        tween.time = args["time"] is float t ? t : 1f;
        tween.delay = args["delay"] is float d ? d : 0f;
        tween.ease = args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
        tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
        tween.isLocal = args["islocal"] is bool b && b;
        if (from.HasValue)
        {
            tween.presetEnds = true;
            tween.from3 = from.Value;
            tween.to3 = to.Value;
        }
        live.Add(tween);
    }

    /// <summary>Lower-case keys, and every number as a float, as iTween reads them.</summary>
    static Hashtable Clean(Hashtable args)
    {
        var clean = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            object value = entry.Value;
            if (value is int || value is double || value is long) value = Convert.ToSingle(value);
            clean[entry.Key is string s ? s.ToLowerInvariant() : entry.Key] = value;
        }
        return clean;
    }

    /// <summary>The whole vector under key (a Vector3 or Vector2), then any single x, y or z on top.</summary>
    static Vector3 Overlay(Vector3 v, Hashtable args, string key)
    {
        // A Transform given under the key, which iTween accepts for position, rotation and scale,
        // is ignored here, so the vector stays as it was.
        if (args[key] is Vector3 v3) v = v3;
        else if (args[key] is Vector2 v2) v = new Vector3(v2.x, v2.y, v.z);
        if (args["x"] is float x) v.x = x;
        if (args["y"] is float y) v.y = y;
        if (args["z"] is float z) v.z = z;
        return v;
    }

    void Update()
    {
        if (done) return;
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
        Apply(Ease(ease, reverse ? 1f - t : t));
        if (done || t < 1f) return;
        if (loop == LoopType.none)
        {
            Dispose();
            Send("oncomplete", args["oncompleteparam"]);
            return;
        }
        elapsed = 0f;
        if (loop == LoopType.pingPong) reverse = !reverse;
    }

    /// <summary>Reads the start values once the delay is over; a newer tween of the same kind replaces a running one.</summary>
    void Begin()
    {
        running = true;
        if (kind != Kind.Value)
            foreach (var other in live.ToArray())
                if (other != this && other.running && !other.done && other.kind == kind && other.gameObject == gameObject) other.Dispose();
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Value:
                fromValue = args["from"];
                toValue = args["to"];
                break;
            case Kind.Move:
                if (presetEnds) break;
                from3 = isLocal ? tr.localPosition : tr.position;
                to3 = Overlay(from3, args, "position");
                break;
            case Kind.Scale:
                if (presetEnds) break;
                from3 = tr.localScale;
                to3 = Overlay(from3, args, "scale");
                break;
            case Kind.Rotate:
                from3 = isLocal ? tr.localEulerAngles : tr.eulerAngles;
                to3 = Overlay(from3, args, "rotation");
                to3 = new Vector3(from3.x + DeltaAngle(from3.x, to3.x), from3.y + DeltaAngle(from3.y, to3.y), from3.z + DeltaAngle(from3.z, to3.z));
                break;
            // This branch tints UI Graphic colors; iTween's own ColorTo and FadeTo change
            // renderers, lights and GUI text instead, not UI graphics.
            case Kind.Color:
                var list = new List<Graphic>();
                foreach (var g in GetComponentsInChildren<Graphic>(true))
                    if (g.gameObject == gameObject || !(args["includechildren"] is bool inc) || inc) list.Add(g);
                graphics = list.ToArray();
                fromColors = new Color[graphics.Length];
                toColors = new Color[graphics.Length];
                for (int i = 0; i < graphics.Length; i++)
                {
                    fromColors[i] = graphics[i].color;
                    Color c = args["color"] is Color given ? given : fromColors[i];
                    if (args["alpha"] is float alpha) c.a = alpha;
                    toColors[i] = c;
                }
                break;
        }
    }

    void Apply(float p)
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Value:
                Send("onupdate", Lerp(fromValue, toValue, p));
                return;
            case Kind.Move:
                if (isLocal) tr.localPosition = Lerp(from3, to3, p); else tr.position = Lerp(from3, to3, p);
                break;
            case Kind.Scale:
                tr.localScale = Lerp(from3, to3, p);
                break;
            case Kind.Rotate:
                if (isLocal) tr.localEulerAngles = Lerp(from3, to3, p); else tr.eulerAngles = Lerp(from3, to3, p);
                break;
            case Kind.Color:
                for (int i = 0; i < graphics.Length; i++) graphics[i].color = Lerp(fromColors[i], toColors[i], p);
                break;
        }
        Send("onupdate", args["onupdateparam"]);
    }

    /// <summary>Sends the named callback to its target (by default this object), if the hash names one.</summary>
    void Send(string key, object value)
    {
        if (!(args[key] is string method)) return;
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        if (target != null) target.SendMessage(method, value);
    }

    void Dispose()
    {
        done = true;
        live.Remove(this);
        Destroy(this);
    }

    static float Lerp(float a, float b, float p) => a + (b - a) * p;
    static Vector3 Lerp(Vector3 a, Vector3 b, float p) => new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));
    static Color Lerp(Color a, Color b, float p) => new Color(Lerp(a.r, b.r, p), Lerp(a.g, b.g, p), Lerp(a.b, b.b, p), Lerp(a.a, b.a, p));

    static object Lerp(object a, object b, float p)
    {
        switch (a)
        {
            case float f: return Lerp(f, (float)b, p);
            case Vector2 v2: { Vector2 w = (Vector2)b; return new Vector2(Lerp(v2.x, w.x, p), Lerp(v2.y, w.y, p)); }
            case Vector3 v3: return Lerp(v3, (Vector3)b, p);
            case Color c: return Lerp(c, (Color)b, p);
            case Rect r: { Rect s = (Rect)b; return new Rect(Lerp(r.x, s.x, p), Lerp(r.y, s.y, p), Lerp(r.width, s.width, p), Lerp(r.height, s.height, p)); }
            default: return b;
        }
    }

    /// <summary>The shortest turn from a to b in degrees, as iTween rotates.</summary>
    static float DeltaAngle(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
            case EaseType.easeOutCubic: return 1f - (float)Math.Pow(1f - t, 3);
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
            case EaseType.easeOutQuart: return 1f - (float)Math.Pow(1f - t, 4);
            case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 4) / 2f;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeOutBack: { float u = t - 1f; return 1f + (s + 1f) * u * u * u + s * u * u; }
            case EaseType.easeInOutBack:
            {
                const float s2 = s * 1.525f;
                float u = 2f * t;
                return u < 1f ? 0.5f * u * u * ((s2 + 1f) * u - s2) : 0.5f * ((u - 2f) * (u - 2f) * ((s2 + 1f) * (u - 2f) + s2) + 2f);
            }
            default: return t;
        }
    }
}
