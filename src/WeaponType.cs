/// <summary>
/// Weapon slots, where the trailing Count equals the four members before it.
/// </summary>
public enum WeaponType
{
    MainGun,
    Armor,
    SideGun,
    TurretGun,
    Count
}
