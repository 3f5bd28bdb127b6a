/// <summary>
/// Vehicle colors, numbered from Blue at zero to Yellow at seven.
/// </summary>
public enum VehicleColor
{
    Blue,
    Gray,
    Green,
    Orange,
    Pink,
    Red,
    Violet,
    Yellow
}
