/// <summary>
/// Popup kinds, numbered from Notice at zero to SpeedupEnergy at five.
/// </summary>
public enum PopupType
{
    Notice,
    Confirm,
    MoreGems,
    MoreCoins,
    MoreEnergy,
    SpeedupEnergy
}
