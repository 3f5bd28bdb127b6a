using System;

[Serializable]
public class IntRange
{
    public int min;
    public int max;

    public IntRange(int min, int max)
    {
        this.min = min;
        this.max = max;
    }

    /// <summary>
    /// A new draw on every read, both ends included.
    /// </summary>
    public int random
    {
        get { return UnityEngine.Random.Range(min, max + 1); }
    }
}
