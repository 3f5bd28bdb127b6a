/// <summary>
/// Which way a bullet flies before its angle turns it: up or down.
/// </summary>
public enum BulletDirection
{
    Up,
    Down,
}
