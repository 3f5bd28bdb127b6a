/// <summary>
/// Video placements, where Rewards is zero, Revive one and Speedup two.
/// </summary>
public enum VideoLocation
{
    Rewards,
    Revive,
    Speedup
}
