// Stand-in for LeanTween (not served by any registry): tweens driven by EngineLoop.frame. A tween
// starts from the value it finds when its delay ends, reaches its target at its time, and then runs
// its completion once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeInBack, easeSpring, easeOutBounce }

public class LTDescr
{
    internal GameObject target;
    internal float time, delay, passed;
    internal Action begin;
    internal Action<float> apply;
    LeanTweenType ease;
    bool begun, pingPong;
    Action onComplete;
    Action<object> onCompleteObject;
    object onCompleteParam;
    internal Action<float> onUpdateFloat;
    internal Action<Vector2> onUpdateVector2;
    internal Action<Vector3> onUpdateVector3;
    internal Action<Color> onUpdateColor;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setOnComplete(Action<object> action) { onCompleteObject = action; return this; }
    public LTDescr setOnCompleteParam(object param) { onCompleteParam = param; return this; }
    public LTDescr setOnUpdate(Action<float> action) { onUpdateFloat = action; return this; }
    public LTDescr setOnUpdate(Action<Vector2> action) { onUpdateVector2 = action; return this; }
    public LTDescr setOnUpdate(Action<Vector3> action) { onUpdateVector3 = action; return this; }
    public LTDescr setOnUpdate(Action<Color> action) { onUpdateColor = action; return this; }

    /// <summary>
    /// There and back: the tween ends where it began, after twice its time.
    /// </summary>
    public LTDescr setLoopPingPong(int loops) { pingPong = loops > 0; return this; }

    /// <summary>
    /// Returns true once the tween is over.
    /// </summary>
    internal bool step(float dt)
    {
        passed += dt;
        if (passed < delay) return false;
        if (!begun)
        {
            begun = true;
            if (begin != null) begin();
        }
        float total = pingPong ? 2 * time : time;
        float elapsed = Math.Min(passed - delay, total);
        float u = time <= 0 ? 1 : elapsed / time;
        if (u > 1) u = 2 - u;
        if (apply != null) apply(eased(u));
        if (elapsed < total) return false;
        if (onComplete != null) onComplete();
        if (onCompleteObject != null) onCompleteObject(onCompleteParam);
        return true;
    }

    float eased(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInBack:
                return t * t * (2.70158f * t - 1.70158f);
            case LeanTweenType.easeSpring:
                return (MathF.Sin(t * MathF.PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            case LeanTweenType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
            default:
                return t;
        }
    }
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    internal static void update(float dt)
    {
        foreach (var d in tweens.ToList())
        {
            bool over = true;
            try
            {
                over = (d.target != null && !d.target) || d.step(dt);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            if (over) tweens.Remove(d);
        }
    }

    static float lerp(float a, float b, float r) { return a + (b - a) * r; }
    static Vector2 lerp(Vector2 a, Vector2 b, float r) { return new Vector2(lerp(a.x, b.x, r), lerp(a.y, b.y, r)); }
    static Vector3 lerp(Vector3 a, Vector3 b, float r) { return new Vector3(lerp(a.x, b.x, r), lerp(a.y, b.y, r), lerp(a.z, b.z, r)); }

    static LTDescr add(GameObject target, float time, Func<LTDescr, Action<float>> applier)
    {
        var d = new LTDescr { target = target, time = time };
        d.apply = applier(d);
        tweens.Add(d);
        return d;
    }

    /// <summary>
    /// A tween of a Vector3 that is read when the tween begins and written on every step.
    /// </summary>
    static LTDescr vector(GameObject target, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        return add(target, time, d =>
        {
            Vector3 from = default(Vector3);
            d.begin = () => from = get();
            return r => set(lerp(from, to, r));
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return vector(gameObject, time, () => t.localScale, v => t.localScale = v, to);
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        return scale(rectTransform.gameObject, to, time);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return vector(gameObject, time, () => t.position, v => t.position = v, to);
    }

    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
    {
        return vector(rectTransform.gameObject, time, () => rectTransform.localPosition, v => rectTransform.localPosition = v, to);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        // The target's x and z are read when the call is made and written on every step. Unlike
        // LeanTween, which tweens only y, any change made to x or z in the meantime is undone.
        return vector(gameObject, time, () => t.localPosition, v => t.localPosition = v,
            new Vector3(t.localPosition.x, to, t.localPosition.z));
    }

    public static LTDescr rotateAround(RectTransform rectTransform, Vector3 axis, float degrees, float time)
    {
        return add(rectTransform.gameObject, time, d =>
        {
            Vector3 from = default(Vector3);
            d.begin = () => from = rectTransform.localEulerAngles;
            return r => rectTransform.localEulerAngles = from + axis * (degrees * r);
        });
    }

    /// <summary>
    /// The alpha of the Image on the object.
    /// </summary>
    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        Image image = rectTransform.GetComponent<Image>();
        return add(rectTransform.gameObject, time, d =>
        {
            float from = 0;
            d.begin = () => from = image.color.a;
            return r =>
            {
                Color c = image.color;
                c.a = lerp(from, to, r);
                image.color = c;
            };
        });
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return add(gameObject, time, d => r => { if (d.onUpdateFloat != null) d.onUpdateFloat(lerp(from, to, r)); });
    }

    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time)
    {
        return add(gameObject, time, d => r => { if (d.onUpdateVector2 != null) d.onUpdateVector2(lerp(from, to, r)); });
    }

    public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time)
    {
        return add(gameObject, time, d => r => { if (d.onUpdateVector3 != null) d.onUpdateVector3(lerp(from, to, r)); });
    }

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        return add(gameObject, time, d => r =>
        {
            if (d.onUpdateColor != null)
                d.onUpdateColor(new Color(lerp(from.r, to.r, r), lerp(from.g, to.g, r), lerp(from.b, to.b, r), lerp(from.a, to.a, r)));
        });
    }

    public static LTDescr delayedCall(float delay, Action action)
    {
        return add(null, 0, d => null).setDelay(delay).setOnComplete(action);
    }
}
