// Stand-in for the iTween tweening plug-in: a tween is a component on its object that waits its
// "delay", then over its "time" eases the named axes (or follows a "path") to the target, repeats
// by its loop type and sends "oncomplete" when done. Keys are case-insensitive. iTweenPath holds a
// named path of nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only six ease types are defined in this stub; iTween itself offers many more.
    /// </summary>
    public enum EaseType { linear, easeOutSine, easeInOutSine, easeInOutCirc, easeInOutQuint, easeInOutElastic }
    public enum LoopType { none, loop, pingPong }

    string kind;
    Hashtable args;
    float began, delay, time;
    bool running, local;
    EaseType ease;
    LoopType loop;
    Vector3 from, to;
    Vector3[] path;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void ScaleAdd(GameObject target, Hashtable args) { Launch(target, "scaleadd", args); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.began = Time.time;
        tween.delay = Number(args, "delay", 0);
        tween.time = Number(args, "time", 1);
        // With no easetype given, the tween runs linearly here, whereas iTween's own default ease
        // is easeOutExpo.
        tween.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.local = args.Contains("islocal") && (bool)args["islocal"];
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    Vector3 Axes(Vector3 v) { return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z)); }

    void Update()
    {
        float elapsed = Time.time - began - delay;
        if (elapsed < 0) return;
        if (!running) Begin();
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        Apply(Ease(t));
        if (t < 1) return;
        if (loop == LoopType.none)
        {
            Destroy(this);
            enabled = false;
            if (args.Contains("oncomplete"))
                ((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
            return;
        }
        if (loop == LoopType.pingPong) { Vector3 back = from; from = to; to = back; }
        began = Time.time;
        delay = 0;
    }

    /// <summary>Takes the starting values once the delay is over; an older tween of the same kind stops.</summary>
    void Begin()
    {
        running = true;
        foreach (iTween other in gameObject.GetComponents<iTween>())
            if (other != this && other.running && other.kind == kind) { other.enabled = false; Destroy(other); }
        Transform tr = transform;
        switch (kind)
        {
            case "move": from = local ? tr.localPosition : tr.position; path = args["path"] as Vector3[]; break;
            case "rotate": from = (local ? tr.localRotation : tr.rotation).eulerAngles; break;
            case "fade": from = new Vector3(guiTexture != null ? guiTexture.color.a : renderer.material.color.a, 0, 0); break;
            default: from = tr.localScale; break;
        }
        to = kind == "scaleadd" ? from + Axes(Vector3.zero) : kind == "fade" ? new Vector3(Number(args, "alpha", 0), 0, 0) : Axes(from);
        if (kind == "rotate")
            to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
    }

    static float Turn(float a, float b) { return ((b - a) % 360 + 540) % 360 - 180; }

    void Apply(float e)
    {
        Transform tr = transform;
        Vector3 v = from + (to - from) * e;
        switch (kind)
        {
            case "move":
                // A path is followed here as straight segments from the start through each node,
                // evenly split over the eased time; iTween instead moves along a smooth curve
                // through the nodes.
                if (path != null && path.Length > 0)
                {
                    Vector3[] points = new[] { from }.Concat(path).ToArray();
                    float s = Mathf.Clamp01(e) * (points.Length - 1);
                    int i = Math.Min((int)s, points.Length - 2);
                    v = points[i] + (points[i + 1] - points[i]) * (s - i);
                }
                if (local) tr.localPosition = v; else tr.position = v;
                break;
            case "rotate":
                if (local) tr.localRotation = Quaternion.Euler(v); else tr.rotation = Quaternion.Euler(v);
                break;
            case "fade":
                if (guiTexture != null) guiTexture.color.a = v.x; else renderer.material.color.a = v.x;
                break;
            default: tr.localScale = v; break;
        }
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
            case EaseType.easeInOutCirc:
                return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - Math.Pow(2 - 2 * t, 2)) + 1) / 2;
            case EaseType.easeInOutQuint: return t < 0.5f ? 16 * (float)Math.Pow(t, 5) : 1 - (float)Math.Pow(2 - 2 * t, 5) / 2;
            case EaseType.easeInOutElastic:
                if (t <= 0 || t >= 1) return t;
                double wave = Math.Sin((20 * t - 11.125) * 2 * Math.PI / 4.5);
                return (float)(t < 0.5f ? -Math.Pow(2, 20 * t - 10) * wave / 2 : Math.Pow(2, 10 - 20 * t) * wave / 2 + 1);
            default: return t;
        }
    }
}

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

    public string pathName = "";
    public Vector3[] nodes = new Vector3[0];

    void OnEnable() { paths[pathName] = this; }

    /// <summary>The nodes of the live path of that name, or null.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath found;
        return paths.TryGetValue(requestedName, out found) && found ? (Vector3[])found.nodes.Clone() : null;
    }
}
