/*
 * Replacement of the LeanTween tween plug-in, written for this project from the game's calls to it
 * (it is not the plug-in's code). It offers only what the scripts in src use: moveLocal, moveLocalX,
 * moveLocalY, move, scale, scaleX, rotateZ, value (bound to an object or free), cancel, and the LTDescr
 * settings setEase, setOnComplete, setOnUpdate, setLoopPingPong and uniqueId.
 *
 * A tween starts from the object's current value when it is created and advances by Time.deltaTime
 * (scaled game time) each frame, driven by a hidden "~LeanTween" object kept across scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Easing curves; each maps the progress 0..1 to an eased factor (0 at the start, 1 at the end).</summary>
public enum LeanTweenType
{
    notUsed,
    linear,
    easeInQuad,
    easeOutQuad,
    easeOutBack,
    easeInBounce,
    easeOutBounce,
}

/// <summary>One running tween. Every set method returns the same instance so calls can be chained.</summary>
public class LTDescr
{
    internal enum Kind { MoveLocal, MoveLocalX, MoveLocalY, Move, Scale, ScaleX, RotateZ, Value }

    /// <summary>Identifies the tween for LeanTween.cancel(go, id, callOnComplete); never 0.</summary>
    public int uniqueId { get; internal set; }

    internal Kind kind;
    internal GameObject go;      // null for a free value tween
    internal bool bound;         // true when the tween belongs to a GameObject
    internal Vector3 from, to;   // scalar kinds use x only
    internal float time, passed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;
    internal Action<float> onUpdate;
    internal int loops;          // ping-pong round trips; < 0 forever, 0 no ping-pong
    internal int legsDone;
    internal bool removed;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setOnUpdate(Action<float> action) { onUpdate = action; return this; }

    /// <summary>Plays the tween back and forth, each leg taking the tween's time; -1 loops forever,
    /// a positive count is the number of round trips (the tween ends back at its start value).</summary>
    public LTDescr setLoopPingPong(int loops) { this.loops = loops; return this; }

    /// <summary>Reads the current value of the tweened property (x only for scalar kinds).</summary>
    internal Vector3 Read()
    {
        if (kind == Kind.Value) return from;
        Transform t = go.transform;
        switch (kind)
        {
            case Kind.MoveLocal: return t.localPosition;
            case Kind.MoveLocalX: return new Vector3(t.localPosition.x, 0, 0);
            case Kind.MoveLocalY: return new Vector3(t.localPosition.y, 0, 0);
            case Kind.Move: return t.position;
            case Kind.Scale: return t.localScale;
            case Kind.ScaleX: return new Vector3(t.localScale.x, 0, 0);
            default: return new Vector3(t.localEulerAngles.z, 0, 0);
        }
    }

    /// <summary>Writes a value to the tweened property (value tweens have no property).</summary>
    internal void Write(Vector3 v)
    {
        if (kind == Kind.Value) return;
        Transform t = go.transform;
        Vector3 p;
        switch (kind)
        {
            case Kind.MoveLocal: t.localPosition = v; break;
            case Kind.MoveLocalX: p = t.localPosition; t.localPosition = new Vector3(v.x, p.y, p.z); break;
            case Kind.MoveLocalY: p = t.localPosition; t.localPosition = new Vector3(p.x, v.x, p.z); break;
            case Kind.Move: t.position = v; break;
            case Kind.Scale: t.localScale = v; break;
            case Kind.ScaleX: p = t.localScale; t.localScale = new Vector3(v.x, p.y, p.z); break;
            default: p = t.localEulerAngles; t.localEulerAngles = new Vector3(p.x, p.y, v.x); break;
        }
    }
}

/// <summary>Hidden component on the "~LeanTween" object; steps every tween once a frame.</summary>
public class LeanTweenUpdater : MonoBehaviour
{
    void Update()
    {
        if (!ReferenceEquals(LeanTween.updater, this)) return; // a replaced updater does nothing
        LeanTween.Step(Time.deltaTime);
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastId;
    internal static LeanTweenUpdater updater;

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) => Add(LTDescr.Kind.MoveLocal, go, to, time);
    public static LTDescr moveLocalX(GameObject go, float to, float time) => Add(LTDescr.Kind.MoveLocalX, go, new Vector3(to, 0, 0), time);
    public static LTDescr moveLocalY(GameObject go, float to, float time) => Add(LTDescr.Kind.MoveLocalY, go, new Vector3(to, 0, 0), time);
    public static LTDescr move(GameObject go, Vector3 to, float time) => Add(LTDescr.Kind.Move, go, to, time);
    public static LTDescr scale(GameObject go, Vector3 to, float time) => Add(LTDescr.Kind.Scale, go, to, time);
    public static LTDescr scaleX(GameObject go, float to, float time) => Add(LTDescr.Kind.ScaleX, go, new Vector3(to, 0, 0), time);

    /// <summary>Tweens localEulerAngles.z from its current (unnormalised) value to the given degrees.</summary>
    public static LTDescr rotateZ(GameObject go, float to, float time) => Add(LTDescr.Kind.RotateZ, go, new Vector3(to, 0, 0), time);

    /// <summary>A value tween bound to an object: dropped silently when the object is destroyed.</summary>
    public static LTDescr value(GameObject go, float from, float to, float time) => AddValue(go, true, from, to, time);

    /// <summary>A value tween bound to no object.</summary>
    public static LTDescr value(float from, float to, float time) => AddValue(null, false, from, to, time);

    /// <summary>Stops every tween of the object without calling OnComplete.</summary>
    public static void cancel(GameObject go)
    {
        foreach (var d in tweens.ToArray())
            if (d.bound && ReferenceEquals(d.go, go)) Remove(d);
    }

    /// <summary>Stops the tween with that id; calls its OnComplete only when callOnComplete is true.</summary>
    public static void cancel(GameObject go, int uniqueId, bool callOnComplete)
    {
        var d = tweens.Find(x => x.uniqueId == uniqueId);
        if (d == null) return;
        Remove(d);
        if (callOnComplete) d.onComplete?.Invoke();
    }

    static LTDescr AddValue(GameObject go, bool bound, float from, float to, float time)
    {
        var d = New(LTDescr.Kind.Value, go, bound, time);
        d.from = new Vector3(from, 0, 0);
        d.to = new Vector3(to, 0, 0);
        return d;
    }

    static LTDescr Add(LTDescr.Kind kind, GameObject go, Vector3 to, float time)
    {
        var d = New(kind, go, true, time);
        d.from = d.Read();
        d.to = to;
        return d;
    }

    static LTDescr New(LTDescr.Kind kind, GameObject go, bool bound, float time)
    {
        EnsureUpdater();
        lastId = lastId == int.MaxValue ? 1 : lastId + 1;
        var d = new LTDescr { kind = kind, go = go, bound = bound, time = time, uniqueId = lastId };
        tweens.Add(d);
        return d;
    }

    static void EnsureUpdater()
    {
        if (updater != null) return; // Unity null: also true once the object has been destroyed
        var host = new GameObject("~LeanTween");
        UnityEngine.Object.DontDestroyOnLoad(host);
        updater = host.AddComponent<LeanTweenUpdater>();
    }

    static void Remove(LTDescr d)
    {
        d.removed = true;
        tweens.Remove(d);
    }

    /// <summary>Advances every tween by dt seconds. Runs over a copy so callbacks may start or cancel tweens.</summary>
    internal static void Step(float dt)
    {
        foreach (var d in tweens.ToArray())
        {
            if (d.removed) continue;
            if (d.bound && d.go == null) { Remove(d); continue; } // its object was destroyed

            d.passed += dt;
            bool legEnd = d.time <= 0 || d.passed >= d.time;
            Vector3 v;
            float eased;
            if (legEnd)
            {
                eased = 1;
                v = d.to; // exact end value
            }
            else
            {
                eased = Ease(d.ease, d.passed / d.time);
                v = Vector3.LerpUnclamped(d.from, d.to, eased);
            }
            d.Write(v);
            d.onUpdate?.Invoke(d.kind == LTDescr.Kind.Value ? v.x : eased);
            if (d.removed || !legEnd) continue; // OnUpdate may have cancelled it

            if (d.loops != 0)
            {
                d.legsDone++;
                if (d.loops < 0 || d.legsDone < 2 * d.loops)
                {
                    var f = d.from; d.from = d.to; d.to = f; // swap direction
                    d.passed = d.time > 0 ? Mathf.Clamp(d.passed - d.time, 0, d.time) : 0;
                    continue;
                }
            }
            Remove(d);
            d.onComplete?.Invoke();
        }
    }

    /// <summary>Maps progress t (0..1) through the curve (standard Penner easing equations).</summary>
    static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2 - t);
            case LeanTweenType.easeOutBack:
            {
                const float s = 1.70158f; // overshoot of about 10%
                float u = t - 1;
                return u * u * ((s + 1) * u + s) + 1;
            }
            case LeanTweenType.easeInBounce: return 1 - BounceOut(1 - t);
            case LeanTweenType.easeOutBounce: return BounceOut(t);
            default: return t; // linear, notUsed
        }
    }

    /// <summary>Four falling parabolas that touch 1 at t = 1/2.75, 2/2.75, 2.5/2.75 and 1.</summary>
    static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}
