/*
 * Serializable data records filled in the Unity inspector and held in DataManager's lists:
 * vehicle, enemy, weapon, powerup, stage and reward settings. Only the weapon and powerup records
 * add logic, each looking up an upgrade cost by level.
 */
using UnityEngine;


[System.Serializable]
public class VehicleData
{
    // Thong tin chung
    public string name;
    public VehicleType vehicleType;
    public int unlockLevel;
    public int price;
    public float scoreMultiplier;
    /// <summary>
    /// Multiplier applied to weapon upgrade costs while this vehicle is in use.
    /// </summary>
    public float weaponFactor;
}

[System.Serializable]
public class EnemyData
{
    public string name;
    public EnemyType type; 
    public float damage;
    public float health;
    public float point;

    public EnemyData() { }
    public EnemyData(float damage, float health, float point)
    {
        this.damage = damage;
        this.health = health;
        this.point = point;
    }

}

[System.Serializable]
public class WeaponData
{
    // Thong tin chung
    public string name;
    public string description;
    public WeaponType weaponType;
    /// <summary>
    /// Damage at level 0 and at the maximum level; DataManager interpolates between them.
    /// </summary>
    public float min;
    public float max;
    public int price;
    public float baseCost;
    public float baseValue;
    public float multiplierCost;
    public int[] upgradeCosts;

    /// <summary>
    /// Costs come from the table by level and are scaled by the factor, truncated: with costs [100,
    /// 200], level 1 and factor 1.5 give 300. A level past the table returns int.MaxValue, which
    /// makes the cost unaffordable.
    /// </summary>
    public int GetUpgradeCost(int level, float factor = 1f)
    {
        if (level < upgradeCosts.Length)
        {
            return (int)(upgradeCosts[level] * factor);
        }
        return int.MaxValue;
    }
}

[System.Serializable]
public class PowerupData
{
    // Thong tin chung
    public string name;
    public string description;
    public PowerupType type;
  
    public float timeBase;
    public float timIncreasePerLevel;
    public float valueBase;
    public float valueIncreasePerLevel;

    public int[] upgradeCosts;

    /// <summary>
    /// Unlike the weapon version, a level past the table returns 0 and no factor is applied.
    /// </summary>
    public int GetUpgradeCost(int level)
    {
        if (level < upgradeCosts.Length)
        {
            return upgradeCosts[level];
        }
        return 0;
    }
}

[System.Serializable]
public class StageInfo
{
    public int id;
    public string name;
    public string description;
    public string bossName;
    public EnemyType bossType;
    public int bossScore;
    public int bonusCoin;
    public int bonusGem;
    public int bonusEngery;
    public Sprite bossHudIcon;
    public Sprite bossBigIcon;
    public Sprite bossInfoIcon;
    public Sprite bossDoneIcon;
}

[System.Serializable]
public class Rewards
{
    public int coin;
    public int gem;
    public int energy;
    public bool speedup;
    public string desc;

    public Rewards(int coin, int gem, int energy, bool speedup = false)
    {
        this.coin = coin;
        this.gem = gem;
        this.energy = energy;
        this.speedup = speedup;
    }
}
