using System;

/// <summary>
/// One vehicle's upgrades: weapon levels (-1 while a side or turret gun is locked) and its owned
/// colours (1 owned, 0 not, indexed by VehicleColor).
/// </summary>
[Serializable]
public class UpgradeData
{
    public bool unlocked;
    public int mainGun;
    public int armor;
    public int sideGun;
    public int turretGun;
    public int[] colors;
}
