using System;

/// <summary>
/// The values of a vehicle's weapons at their levels; armor is the vehicle's HP.
/// </summary>
[Serializable]
public class WeaponDamage
{
    public float mainGun;
    public float armor;
    public float sideGun;
    public float turretGun;
}
