/// <summary>
/// Indexes DataManager.enemiesData, so the list follows this order.
/// </summary>
public enum EnemyType
{
    Car,
    Truck,
    Chopper,
    Boss
}
