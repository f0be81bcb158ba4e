// Stand-in for the iTween tweening library: only the functions, Hash keys and enum values the game's scripts call.
// Each tweened object gets one iTween component that holds its running tweens and advances them in its
// Update, so tweens pause while the object is inactive. A tween waits `delay` seconds, then runs over
// `time` seconds (default 1) with `easetype` and `looptype`; a non-looping tween ends at its exact end
// value and sends `oncomplete` (to `oncompletetarget` when given). When a tween starts (after its delay)
// it replaces the tweens of the same type already running on the object (move, scale, rotate, color);
// value tweens and shakes run side by side. Shakes are offsets added on top of the other tweens and end at 0.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A launch only queues a Tween on the object's single host, and nothing is read until a later
/// frame, because a tween born in the current frame is skipped. Each Update first removes last
/// frame's shake offsets and then advances every tween. On its first due frame Begin takes the
/// start values from the transform and drops the older started tweens of its type, and then Apply
/// writes the eased value. A finished tween leaves the list before its oncomplete message is sent,
/// and the fresh shake offsets are added last.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { easeInCubic, easeInOutCubic, easeInOutSine, easeInQuart, easeOutQuart, easeOutBack, easeOutExpo, linear, spring }
    public enum LoopType { none, loop, pingPong }
    public enum NamedValueColor { _Color }

    enum Kind { MoveTo, MovePath, MoveAdd, ScaleTo, RotateTo, RotateAdd, LookTo, FadeTo, ColorTo, ValueTo, ShakePosition, ShakeScale }

    class Tween
    {
        public Kind kind;
        public string type;                 // "move", "scale", "rotate", "color", "value" or "shake"
        public Hashtable args;
        public float delay, time, clock, last;
        public int bornFrame, cycle;
        public EaseType ease;
        public LoopType loop;
        public bool begun, paused, stopped;
        public Vector3 from, to, offset;
        public Quaternion fromRotation, toRotation;
        public Vector3[] path;
        public Renderer[] renderers;
        public Color[] fromColors, toColors;
        public object fromValue, toValue;
    }

    readonly List<Tween> tweens = new List<Tween>();
    Vector3 shakePosition, shakeScale, writtenLocalPosition, writtenLocalScale;

    // ------------------------------------------------------------------ the calls the scripts make
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd argument count drops the last key here; iTween's Hash logs an error and returns
        // null instead.
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args.Contains("path") ? Kind.MovePath : Kind.MoveTo, args); }
    public static void MoveAdd(GameObject target, Vector3 amount, float time) { MoveAdd(target, Hash("amount", amount, "time", time)); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, Kind.MoveAdd, args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Kind.RotateAdd, args); }
    public static void LookTo(GameObject target, Vector3 looktarget, float time) { Launch(target, Kind.LookTo, Hash("looktarget", looktarget, "time", time)); }
    public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.FadeTo, args); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.ColorTo, args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.ValueTo, args); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.ShakePosition, args); }
    public static void ShakeScale(GameObject target, Vector3 amount, float time) { ShakeScale(target, Hash("amount", amount, "time", time)); }
    public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, Kind.ShakeScale, args); }

    // Stops every tween on the target; it stays where the tweens left it (a shake's offset is taken off).
    public static void Stop(GameObject target) { StopWhere(target, null); }

    public static void Stop(GameObject target, bool includechildren)
    {
        if (target == null) return;
        StopWhere(target, null);
        if (includechildren)
            foreach (Transform child in target.transform) Stop(child.gameObject, true);
    }

    // Stops the tweens of one type on the target: "move", "scale", "rotate", "color", "value" or "shake".
    public static void Stop(GameObject target, string type) { StopWhere(target, type); }

    public static void Pause(GameObject target) { SetPaused(target, true); }
    public static void Resume(GameObject target) { SetPaused(target, false); }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent) { target.transform.position = PointOnPath(path, percent); }
    public static void PutOnPath(Transform target, Vector3[] path, float percent) { target.position = PointOnPath(path, percent); }

    // The point at `percent` (0..1) of the length of the smooth curve through the path's points
    // (Catmull-Rom, the same curve a MoveTo along a path follows).
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path == null || path.Length == 0) return Vector3.zero;
        if (path.Length == 1) return path[0];
        const int steps = 16;
        float total = 0;
        for (int seg = 0; seg < path.Length - 1; seg++)
            for (int i = 0; i < steps; i++) total += Vector3.Distance(CurvePoint(path, seg, (float)i / steps), CurvePoint(path, seg, (float)(i + 1) / steps));
        if (total <= 0) return path[0];
        float wanted = Mathf.Clamp01(percent) * total;
        for (int seg = 0; seg < path.Length - 1; seg++)
        {
            for (int i = 0; i < steps; i++)
            {
                Vector3 a = CurvePoint(path, seg, (float)i / steps), b = CurvePoint(path, seg, (float)(i + 1) / steps);
                float length = Vector3.Distance(a, b);
                if (wanted <= length && length > 0) return Vector3.Lerp(a, b, wanted / length);
                wanted -= length;
            }
        }
        return path[path.Length - 1];
    }

    // Moves a value a step toward a target: the step is speed * deltaTime of the distance left.
    public static Vector2 Vector2Update(Vector2 currentValue, Vector2 targetValue, float speed)
    {
        return currentValue + (targetValue - currentValue) * Mathf.Min(1f, speed * Time.deltaTime);
    }

    // ------------------------------------------------------------------ keeping the tweens
    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) return;
        // All of an object's tweens share this one component, whereas iTween adds a separate
        // iTween component for each call.
        iTween host = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        bool shake = kind == Kind.ShakePosition || kind == Kind.ShakeScale;
        Tween t = new Tween
        {
            kind = kind,
            type = TypeOf(kind),
            args = args,
            delay = ReadFloat(args, "delay", 0),
            time = ReadFloat(args, "time", 1),
            ease = args.Contains("easetype") ? (EaseType)args["easetype"] : shake ? EaseType.linear : EaseType.easeOutExpo,
            loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none,
            bornFrame = Time.frameCount,
        };
        host.tweens.Add(t);
    }

    static string TypeOf(Kind kind)
    {
        switch (kind)
        {
            case Kind.MoveTo: case Kind.MovePath: case Kind.MoveAdd: return "move";
            case Kind.ScaleTo: return "scale";
            case Kind.RotateTo: case Kind.RotateAdd: case Kind.LookTo: return "rotate";
            case Kind.FadeTo: case Kind.ColorTo: return "color";
            case Kind.ValueTo: return "value";
            default: return "shake";
        }
    }

    static void StopWhere(GameObject target, string type)
    {
        if (target == null) return;
        iTween host = target.GetComponent<iTween>();
        if (host == null) return;
        host.TakeOffShakes();
        foreach (Tween t in host.tweens.ToArray())
        {
            if (type != null && !string.Equals(t.type, type, StringComparison.OrdinalIgnoreCase)) continue;
            t.stopped = true;
            host.tweens.Remove(t);
        }
    }

    static void SetPaused(GameObject target, bool paused)
    {
        iTween host = target == null ? null : target.GetComponent<iTween>();
        if (host != null) foreach (Tween t in host.tweens) t.paused = paused;
    }

    // ------------------------------------------------------------------ running them
    void Update()
    {
        TakeOffShakes();
        foreach (Tween t in tweens.ToArray())
            if (!t.stopped) Advance(t);
        PutOnShakes();
    }

    void Advance(Tween t)
    {
        if (t.paused || t.bornFrame == Time.frameCount) return;
        t.clock += Time.deltaTime;
        if (t.clock < t.delay - 1e-4f) return;
        if (!t.begun) Begin(t);
        float run = t.clock - t.delay, percent;
        bool finished = false;
        if (t.time <= 0 || (t.loop == LoopType.none && run >= t.time - 1e-4f))
        {
            percent = 1;
            finished = true;
        }
        else if (t.loop == LoopType.loop)
        {
            int cycle = (int)(run / t.time);
            if (cycle != t.cycle) t.last = 0;
            t.cycle = cycle;
            percent = run / t.time - cycle;
        }
        else if (t.loop == LoopType.pingPong) percent = Mathf.PingPong(run / t.time, 1);
        else percent = run / t.time;

        Apply(t, finished ? 1 : Ease(t.ease, percent), finished);
        if (!finished || t.stopped) return;
        t.stopped = true;
        tweens.Remove(t);
        // oncompleteparams is never read, so the message always goes without an argument, unlike
        // iTween, which passes it along.
        string message = t.args["oncomplete"] as string;
        if (message == null) return;
        GameObject receiver = t.args["oncompletetarget"] as GameObject ?? gameObject;
        receiver.SendMessage(message);
    }

    // The tween starts: it takes its start values now and replaces the running tweens of its type.
    void Begin(Tween t)
    {
        t.begun = true;
        if (t.type != "value" && t.type != "shake")
            foreach (Tween other in tweens.ToArray())
                if (other != t && other.begun && other.type == t.type) { other.stopped = true; tweens.Remove(other); }
        Hashtable args = t.args;
        switch (t.kind)
        {
            case Kind.MoveTo:
                // The islocal key is not read, so positions are always world ones; iTween tweens
                // the local position when islocal is true.
                t.from = transform.position;
                t.to = ReadVector(args, "position", t.from);
                break;
            case Kind.MovePath:
                t.path = ReadPath(args["path"], transform.position);
                break;
            case Kind.MoveAdd:
            case Kind.RotateAdd:
            case Kind.ShakePosition:
            case Kind.ShakeScale:
                t.to = ReadVector(args, "amount", Vector3.zero);
                // Only x and z override the amount, and a y key is ignored; iTween reads x, y and
                // z keys, also for MoveTo, ScaleTo and RotateTo, where this stub reads none.
                if (args.Contains("x")) t.to.x = ReadFloat(args, "x", 0);
                if (args.Contains("z")) t.to.z = ReadFloat(args, "z", 0);
                break;
            case Kind.ScaleTo:
                t.from = transform.localScale;
                t.to = ReadVector(args, "scale", t.from);
                break;
            case Kind.RotateTo:
                t.from = transform.eulerAngles;
                t.to = ReadVector(args, "rotation", t.from);
                break;
            case Kind.LookTo:
                t.fromRotation = transform.rotation;
                Vector3 direction = ReadVector(args, "looktarget", transform.position) - transform.position;
                t.toRotation = direction.sqrMagnitude > 0 ? Quaternion.LookRotation(direction, Vector3.up) : t.fromRotation;
                break;
            case Kind.FadeTo:
            case Kind.ColorTo:
                List<Renderer> found = new List<Renderer>();
                CollectRenderers(transform, found);
                t.renderers = found.ToArray();
                t.fromColors = new Color[found.Count];
                t.toColors = new Color[found.Count];
                for (int i = 0; i < found.Count; i++)
                {
                    Color start = found[i].material.color, end = start;
                    if (t.kind == Kind.FadeTo) end.a = ReadFloat(args, "alpha", 0);
                    else if (args["color"] is Color color) end = color;
                    t.fromColors[i] = start;
                    t.toColors[i] = end;
                }
                break;
            case Kind.ValueTo:
                t.fromValue = args["from"];
                t.toValue = args["to"];
                break;
        }
    }

    void Apply(Tween t, float e, bool finished)
    {
        switch (t.kind)
        {
            case Kind.MoveTo:
                transform.position = finished ? t.to : Vector3.Lerp(t.from, t.to, e);
                Orient(t, t.to - t.from);
                break;
            case Kind.MovePath:
                float along = finished ? 1 : Mathf.Clamp01(e);
                transform.position = PointOnPath(t.path, along);
                Orient(t, along < 0.99f ? PointOnPath(t.path, along + 0.01f) - transform.position : transform.position - PointOnPath(t.path, along - 0.01f));
                break;
            case Kind.MoveAdd:
                transform.Translate(t.to * (e - t.last));
                t.last = e;
                break;
            case Kind.ScaleTo:
                transform.localScale = finished ? t.to : Vector3.Lerp(t.from, t.to, e);
                break;
            case Kind.RotateTo:
                // Each angle is lerped straight, so a turn from 350 to 10 degrees goes 340 degrees
                // backward; iTween interpolates angles the shorter way round.
                transform.eulerAngles = Vector3.Lerp(t.from, t.to, e);
                break;
            case Kind.RotateAdd:
                transform.Rotate(t.to * (e - t.last));
                t.last = e;
                break;
            case Kind.LookTo:
                transform.rotation = Slerp(t.fromRotation, t.toRotation, e);
                break;
            case Kind.FadeTo:
            case Kind.ColorTo:
                for (int i = 0; i < t.renderers.Length; i++)
                    if (t.renderers[i] != null) t.renderers[i].material.color = LerpColor(t.fromColors[i], t.toColors[i], e);
                break;
            case Kind.ValueTo:
                object value = LerpValue(t.fromValue, t.toValue, e);
                // onupdatetarget is not read here, so the value always goes to this object,
                // whereas iTween sends it to that target when one is given.
                if (t.args["onupdate"] is string message) gameObject.SendMessage(message, value);
                break;
            case Kind.ShakePosition:
            case Kind.ShakeScale:
                float strength = 1 - e;
                t.offset = new Vector3(t.to.x * UnityEngine.Random.Range(-1f, 1f), t.to.y * UnityEngine.Random.Range(-1f, 1f), t.to.z * UnityEngine.Random.Range(-1f, 1f)) * strength;
                if (finished) t.offset = Vector3.zero;
                break;
        }
    }

    // looktarget (when given) or, with orienttopath, the direction of travel.
    void Orient(Tween t, Vector3 direction)
    {
        if (t.args.Contains("looktarget")) transform.LookAt(ReadVector(t.args, "looktarget", transform.position));
        else if (t.args["orienttopath"] is bool orient && orient && direction.sqrMagnitude > 0) transform.LookAt(transform.position + direction);
    }

    // Shakes are offsets on top of whatever else moves the object: last frame's offset is taken off
    // (unless something else has set the value since) before the other tweens run, the new one put on after.
    void TakeOffShakes()
    {
        if (shakePosition != Vector3.zero && transform.localPosition == writtenLocalPosition) transform.position -= shakePosition;
        if (shakeScale != Vector3.zero && transform.localScale == writtenLocalScale) transform.localScale -= shakeScale;
        shakePosition = shakeScale = Vector3.zero;
    }

    void PutOnShakes()
    {
        foreach (Tween t in tweens)
        {
            if (!t.begun) continue;
            if (t.kind == Kind.ShakePosition) shakePosition += t.offset;
            if (t.kind == Kind.ShakeScale) shakeScale += t.offset;
        }
        if (shakePosition != Vector3.zero)
        {
            transform.position += shakePosition;
            writtenLocalPosition = transform.localPosition;
        }
        if (shakeScale != Vector3.zero)
        {
            transform.localScale += shakeScale;
            writtenLocalScale = transform.localScale;
        }
    }

    // ------------------------------------------------------------------ helpers
    static float ReadFloat(Hashtable args, string key, float fallback)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    static Vector3 ReadVector(Hashtable args, string key, Vector3 fallback)
    {
        object value = args[key];
        return value is Vector3 v ? v : fallback;
    }

    // The path's points (a Vector3[] or Transform[]); it starts from where the object is.
    static Vector3[] ReadPath(object raw, Vector3 current)
    {
        List<Vector3> points = new List<Vector3>();
        if (raw is Transform[] transforms) foreach (Transform tr in transforms) points.Add(tr.position);
        else if (raw is Vector3[] vectors) points.AddRange(vectors);
        if (points.Count == 0 || Vector3.Distance(points[0], current) > 0.01f) points.Insert(0, current);
        return points.ToArray();
    }

    static void CollectRenderers(Transform t, List<Renderer> found)
    {
        Renderer r = t.gameObject.GetComponent<Renderer>();
        if (r != null) found.Add(r);
        foreach (Transform child in t) CollectRenderers(child, found);
    }

    // A point of the Catmull-Rom segment from path[seg] to path[seg + 1]; the ends are extended straight.
    static Vector3 CurvePoint(Vector3[] p, int seg, float u)
    {
        int n = p.Length;
        Vector3 p1 = p[seg], p2 = p[seg + 1];
        Vector3 p0 = seg > 0 ? p[seg - 1] : p1 * 2 - p2;
        Vector3 p3 = seg + 2 < n ? p[seg + 2] : p2 * 2 - p1;
        float u2 = u * u, u3 = u2 * u;
        return (p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * u2 + (p1 * 3 - p0 - p2 * 3 + p3) * u3) * 0.5f;
    }

    // ValueTo's value at e: an int when from and to are ints (rounded), else a float.
    static object LerpValue(object from, object to, float e)
    {
        float a = Convert.ToSingle(from), b = Convert.ToSingle(to), value = a + (b - a) * e;
        if (from is int && to is int) return (int)Math.Round(value);
        return value;
    }

    static Color LerpColor(Color a, Color b, float e)
    {
        return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
    }

    static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
        float wa = 1 - t, wb = t;
        if (dot < 0.9995f)
        {
            float angle = (float)Math.Acos(dot), sin = (float)Math.Sin(angle);
            wa = (float)Math.Sin((1 - t) * angle) / sin;
            wb = (float)Math.Sin(t * angle) / sin;
        }
        Quaternion q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
        float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
            case EaseType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
            case EaseType.easeInQuart: return t * t * t * t;
            case EaseType.easeOutQuart: return 1 - Mathf.Pow(1 - t, 4);
            case EaseType.easeOutBack: return 1 + 2.70158f * Mathf.Pow(t - 1, 3) + 1.70158f * Mathf.Pow(t - 1, 2);
            // This is not iTween's spring formula; this damped cosine gives 0 at the start and
            // exactly 1 at the end.
            case EaseType.spring: return 1 - Mathf.Cos(t * Mathf.PI * 1.5f) * (float)Math.Exp(-4 * t);
            default: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
        }
    }
}
