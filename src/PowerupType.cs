/// <summary>
/// Powerup kinds, where the trailing Count equals the five members before it.
/// </summary>
public enum PowerupType
{
    Magnet,
    Immortal,
    DoubleShoot,
    Health,
    ScoreUp,
    Count
}
