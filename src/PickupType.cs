/// <summary>
/// Pickup kinds, where the trailing Count equals the twelve members before it.
/// </summary>
public enum PickupType
{
    Coin,
    CoinBig,
    Gem,
    Magnet,
    Immortal,
    DoubleShoot,
    Health,
    ScoreX2,
    ScoreX3,
    ScoreX4,
    ScoreX5,
    PizzaCake,
    Count
}
