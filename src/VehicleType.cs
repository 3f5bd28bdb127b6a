/// <summary>
/// Vehicle kinds, numbered from Car1 at zero to Car6 at five.
/// </summary>
public enum VehicleType
{
    Car1,
    Car2,
    Car3,
    Car4,
    Car5,
    Car6
}
