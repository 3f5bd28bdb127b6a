// A plain stand-in of a tween library for this project.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The eases the game asks for; they are recorded, and every tween runs linearly.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeInOutQuad,
    easeInOutCirc,
    easeInOutSine,
    easeInBack
}

/// <summary>
/// Starts tweens; a hidden object kept across scenes drives them each frame from its Update.
/// </summary>
public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> m_Tweens = new List<LTDescr>();
    private static LeanTween m_Runner;
    private static int m_LastId;

    public static LTDescr moveX(RectTransform rect, float to, float time)
    {
        float from = 0f;
        return Add(rect, time, () => from = rect.anchoredPosition.x,
            r => rect.anchoredPosition = new Vector2(from + (to - from) * r, rect.anchoredPosition.y));
    }

    public static LTDescr moveY(RectTransform rect, float to, float time)
    {
        float from = 0f;
        return Add(rect, time, () => from = rect.anchoredPosition.y,
            r => rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, from + (to - from) * r));
    }

    public static LTDescr moveY(GameObject go, float to, float time)
    {
        float from = 0f;
        return Add(go, time, () => from = go.transform.position.y, r =>
        {
            Vector3 pos = go.transform.position;
            pos.y = from + (to - from) * r;
            go.transform.position = pos;
        });
    }

    /// <summary>Moves the object's position along the curve.</summary>
    public static LTDescr move(GameObject go, LTBezierPath path, float time)
    {
        return Add(go, time, null, r => go.transform.position = path.point(r));
    }

    public static LTDescr scale(RectTransform rect, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(rect, time, () => from = rect.localScale, r => rect.localScale = from + (to - from) * r);
    }

    /// <summary>Fades the alpha of the object's Image; without one it only runs its time.</summary>
    public static LTDescr alpha(GameObject go, float to, float time)
    {
        Image image = go.GetComponent<Image>();
        if (image == null)
        {
            return Add(go, time, null, null);
        }
        float from = 0f;
        return Add(go, time, () => from = image.color.a, r =>
        {
            Color color = image.color;
            color.a = from + (to - from) * r;
            image.color = color;
        });
    }

    /// <summary>Passes the value from <paramref name="from"/> to <paramref name="to"/> to setOnUpdate.</summary>
    public static LTDescr value(float from, float to, float time)
    {
        LTDescr d = null;
        d = Add(null, time, null, r => d.m_OnUpdate?.Invoke(from + (to - from) * r));
        return d;
    }

    public static LTDescr delayedCall(float delay, Action callback)
    {
        return Add(null, delay, null, null).setOnComplete(callback);
    }

    public static LTSeq sequence(bool initSequence)
    {
        return new LTSeq();
    }

    /// <summary>Stops the tween without calling its onComplete.</summary>
    public static void cancel(int id)
    {
        m_Tweens.RemoveAll(t => t.id == id);
    }

    private static LTDescr Add(UnityEngine.Object target, float time, Action start, Action<float> apply)
    {
        // Engine.Reset destroys the runner with every object; tweens of that world go with it.
        if (m_Runner == null)
        {
            m_Tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            m_Runner = go.AddComponent<LeanTween>();
        }
        LTDescr d = new LTDescr(++m_LastId, target, time, start, apply);
        m_Tweens.Add(d);
        return d;
    }

    private void Update()
    {
        // Callbacks may start or cancel tweens, so a copy is walked.
        foreach (LTDescr d in m_Tweens.ToArray())
        {
            if (m_Tweens.Contains(d) && d.Step())
            {
                m_Tweens.Remove(d);
            }
        }
    }
}

/// <summary>
/// One tween: runs after its delay for its time, in scaled or unscaled time.
/// </summary>
public class LTDescr
{
    public readonly int id;
    internal Action<float> m_OnUpdate;
    private readonly UnityEngine.Object m_Target;
    private readonly bool m_HasTarget;
    private readonly float m_Time;
    private readonly Action m_Start;
    private readonly Action<float> m_Apply;
    private float m_Delay;
    private float m_Passed;
    private bool m_Started;
    private bool m_IgnoreTimeScale;
    private Action m_OnComplete;
    private LeanTweenType m_Ease;

    internal LTDescr(int id, UnityEngine.Object target, float time, Action start, Action<float> apply)
    {
        this.id = id;
        m_Target = target;
        m_HasTarget = target != null;
        m_Time = time;
        m_Start = start;
        m_Apply = apply;
    }

    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        m_IgnoreTimeScale = useUnScaledTime;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        m_Ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        m_Delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        m_OnComplete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        m_OnUpdate = onUpdate;
        return this;
    }

    /// <summary>Advances one frame; true once finished or its target is gone.</summary>
    internal bool Step()
    {
        if (m_HasTarget && m_Target == null)
        {
            return true;
        }
        float dt = m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (m_Delay > 0f)
        {
            m_Delay -= dt;
            if (m_Delay > 0f)
            {
                return false;
            }
            dt = -m_Delay;
        }
        // The start value is taken when the delay is over, as the library does.
        if (!m_Started)
        {
            m_Started = true;
            m_Start?.Invoke();
        }
        m_Passed += dt;
        float ratio = m_Time > 0f ? Mathf.Clamp01(m_Passed / m_Time) : 1f;
        m_Apply?.Invoke(ratio);
        if (ratio < 1f)
        {
            return false;
        }
        m_OnComplete?.Invoke();
        return true;
    }
}

/// <summary>A sequence of tweens; the game starts one and appends nothing.</summary>
public class LTSeq
{
}

/// <summary>
/// A cubic curve given as start, end control, start control, end (the library's order).
/// </summary>
public class LTBezierPath
{
    private readonly Vector3 m_A;
    private readonly Vector3 m_B;
    private readonly Vector3 m_C;
    private readonly Vector3 m_D;

    public LTBezierPath(Vector3[] pts)
    {
        m_A = pts[0];
        m_B = pts[2];
        m_C = pts[1];
        m_D = pts[3];
    }

    /// <summary>The point at <paramref name="ratio"/> (0 start, 1 end).</summary>
    public Vector3 point(float ratio)
    {
        float u = 1f - ratio;
        return m_A * (u * u * u) + m_B * (3f * u * u * ratio) + m_C * (3f * u * ratio * ratio) + m_D * (ratio * ratio * ratio);
    }
}
