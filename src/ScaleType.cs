/*
 * Scaling axis choice: X only, Y only, or both axes.
 */
using UnityEngine;


public enum ScaleType
{
    ScaleX,
    ScaleY,
    Both
}
