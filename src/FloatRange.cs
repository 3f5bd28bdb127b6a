using System;
using UnityEngine;

[Serializable]
public class FloatRange
{
    public float min;
    public float max;

    public FloatRange(float min, float max)
    {
        this.min = min;
        this.max = max;
    }

    /// <summary>
    /// min at 0, max at 1, clamped in between.
    /// </summary>
    public float Lerp(float t)
    {
        return Mathf.Lerp(min, max, t);
    }
}
