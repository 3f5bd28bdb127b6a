/// <summary>
/// What fired a bullet: one of three player guns or an enemy.
/// </summary>
public enum BulletType
{
    MainGun,
    SideGun,
    TurretGun,
    Enemy,
}
