using UnityEngine;

/// <summary>
/// A muzzle of a weapon and the angle its bullets leave at.
/// </summary>
[System.Serializable]
public class BulletPosition
{
    public Transform bulletPos;
    public float angleZ;
}
