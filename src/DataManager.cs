/*
 * Holds the game's designer-set tables (vehicles, weapons, enemies, stages, powerups, rewards) and
 * answers lookups into them for the rest of the game. Most getters index a list directly with an
 * enum cast or profile index, so each list's order must match its enum or index. Some answers
 * combine a table with the player's current state from Profile, such as weapon damage by level or
 * whether any upgrade is affordable. Two static counters are bumped on each game over (see
 * GameOver) and read here to pace rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataManager : Singleton<DataManager>
{

    public GameVariables variables;

    [Space(3)]
    public List<VehicleData> vehicleDatas;
    public List<WeaponData> weaponDatas;
    public List<EnemyData> enemiesData;

    [Space(3)]
    public List<StageInfo> stages;
    public List<PowerupData> powerupDatas;

    [Header("Rewards settings")]
    public Rewards[] rewards;
    public Rewards freeEnergy;
    /// <summary>
    /// Static, so these counts span all scenes and are shared, not kept per instance.
    /// </summary>
    public static int rateUsCount = 0;
    public static int rewardsShowCount = 0;
    /// <summary>
    /// Range from which the number of game overs needed before rewards show is taken (see
    /// CanShowRewards).
    /// </summary>
    public IntRange numToShowRewards = new IntRange(2, 4);

    public GameVariables Variables
    {
        get { return variables; }
    }

    /// <summary>
    /// Start runs Init, which prepares the pickup ratios in the shared GameVariables asset before
    /// any pickup uses them.
    /// </summary>
    void Start()
    {
        Init();
    }

    public void Init()
    {
        variables.InitPickupsRatio();
    }

    public int GetCostRevive(int num)
    {
        return variables.GetCostRevive(num);
    }
    
    public GameVariables.Level LevelConfig
    {
        get { return variables.LevelConfig; }
    }

    public GameVariables.Tutorial TutorialConfig
    {
        get { return variables.TutorialConfig; }
    }

    public float CurrVehicleWeaponFactor
    {
        // Indexes vehicleDatas by the profile's current vehicle, so the list order must follow the
        // vehicle numbering used by Profile.
        get { return vehicleDatas[Profile.Instance.CurrentVehicle].weaponFactor; }
    }

    // Get data

    public VehicleData GetVehicleData(VehicleType vehicleType)
    {
        // The enum value is the list index, so vehicleDatas must be listed in VehicleType order;
        // the same holds for the enemy, weapon and powerup getters below.
        return vehicleDatas[(int)vehicleType];
    }

    public string GetVehicleName(VehicleType vehicleType)
    {
        return vehicleDatas[(int)vehicleType].name;
    }
    
    public EnemyData GetEnemyData(EnemyType type)
    {
        return enemiesData[(int)type];
    }

    public float GetWeaponDamage(WeaponType weaponType, int level)
    {
        // Clamps the level into 0..WEAPON_MAX_LEVEL, then maps it to a fraction for a linear blend
        // between the weapon's min and max. With WEAPON_MAX_LEVEL 10, level 5, min 10 and max 30
        // give f = 0.5 and damage 20; level 12 is treated as 10 and gives 30.
        if (level < 0) level = 0;
        if (level > GameConfig.WEAPON_MAX_LEVEL) level = GameConfig.WEAPON_MAX_LEVEL;
        WeaponData data = weaponDatas[(int)weaponType];
        float f = level / (float)GameConfig.WEAPON_MAX_LEVEL;

        return Mathf.Lerp(data.min, data.max, f);
    }

    /// <summary>
    /// Builds a full damage set for one vehicle by running each of the four upgrade levels through
    /// the clamped interpolation above.
    /// </summary>
    public WeaponDamage GetWeaponDamage(UpgradeData upgradeData)
    {
        WeaponDamage data = new WeaponDamage();
        data.mainGun = GetWeaponDamage(WeaponType.MainGun, upgradeData.mainGun);
        data.armor = GetWeaponDamage(WeaponType.Armor, upgradeData.armor);
        data.sideGun = GetWeaponDamage(WeaponType.SideGun, upgradeData.sideGun);
        data.turretGun = GetWeaponDamage(WeaponType.TurretGun, upgradeData.turretGun);

        return data;
    }

    public WeaponData GetWeaponData(WeaponType type)
    {
        return weaponDatas[(int)type];
    }

    public StageInfo GetStageInfo(int stage)
    {
        return stages[stage];
    }

    public StageInfo CurrentStageInfo()
    {
        return stages[Profile.Instance.CurrentStage];
    }

    public PowerupData GetPowerupData(PowerupType powerupType)
    {
        return powerupDatas[(int)powerupType];
    }

    /// <summary>
    /// Returns true as soon as any weapon of the current vehicle can be unlocked with gems or
    /// upgraded with coins; false only after every weapon type is checked.
    /// </summary>
    public bool CanUpgradeWeapon()
    {
        int numWeapon = (int)WeaponType.Count;
        UpgradeData upgradeData = Profile.Instance.GetCurrentVehicleUpgradeData();

        for(int i = 0; i < numWeapon; i++)
        {
            WeaponType type = (WeaponType)i;

            WeaponData weaponData = GetWeaponData(type);

            int upgradeCost = 0;
            int weaponLevel = -1;
            // Switches on the weaponType stored in the data entry, not the loop index; if they
            // differ the level stays -1 and the weapon is treated as locked.
            switch(weaponData.weaponType)
            {
                    case WeaponType.MainGun: weaponLevel = upgradeData.mainGun;break;
                    case WeaponType.Armor: weaponLevel = upgradeData.armor; break;
                    case WeaponType.SideGun: weaponLevel = upgradeData.sideGun; break;
                    case WeaponType.TurretGun: weaponLevel = upgradeData.turretGun; break;
            }

            // A weapon at WEAPON_MAX_LEVEL - 1 or above counts as fully upgraded and is skipped;
            // with the limit at 10, level 9 is the last one.
            if (weaponLevel >= GameConfig.WEAPON_MAX_LEVEL - 1) continue;

            // A negative level marks a locked weapon, which is bought with gems at the flat price
            // instead of with coins.
            if (weaponLevel < 0) // Unlock
            {
                upgradeCost = weaponData.price;

                if (Profile.Instance.Gem >= upgradeCost)
                    return true;
            }
            else // Upgrade
            {
                // Upgrade cost is the table entry for the current level scaled by the vehicle's
                // weapon factor; a level past the table yields int.MaxValue, which no coin total
                // can reach.
                upgradeCost = weaponData.GetUpgradeCost(weaponLevel, CurrVehicleWeaponFactor);

                if (Profile.Instance.Coin >= upgradeCost)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same rules as the loop above for one weapon type, except a maxed weapon returns false
    /// directly.
    /// </summary>
    public bool CanUpgradeWeapon(WeaponType weaponType)
    {
        UpgradeData upgradeData = Profile.Instance.GetCurrentVehicleUpgradeData();
        WeaponData weaponData = GetWeaponData(weaponType);
        int upgradeCost = 0;
        int weaponLevel = -1;
        switch (weaponType)
        {
            case WeaponType.MainGun: weaponLevel = upgradeData.mainGun; break;
            case WeaponType.Armor: weaponLevel = upgradeData.armor; break;
            case WeaponType.SideGun: weaponLevel = upgradeData.sideGun; break;
            case WeaponType.TurretGun: weaponLevel = upgradeData.turretGun; break;
        }

        if (weaponLevel >= GameConfig.WEAPON_MAX_LEVEL - 1) return false;

        if (weaponLevel < 0) // Unlock
        {
            upgradeCost = weaponData.price;

            if (Profile.Instance.Gem >= upgradeCost)
                return true;
        }
        else // Upgrade
        {
            upgradeCost = weaponData.GetUpgradeCost(weaponLevel, CurrVehicleWeaponFactor);

            if (Profile.Instance.Coin >= upgradeCost)
                return true;
        }
        return false;
    }

    public Rewards GetRandomRewards()
    {
        int random = Random.Range(0, rewards.Length);
        return rewards[random];
    }

    /// <summary>
    /// Each game over raises rewardsShowCount; once it reaches the value from
    /// numToShowRewards.random the count restarts at 0 and true is returned, so rewards show at
    /// most once per that many game overs.
    /// </summary>
    public bool CanShowRewards()
    {
        bool makeOk = false;
        if (rewardsShowCount >= numToShowRewards.random)
        {
            rewardsShowCount = 0;
            makeOk = true;
        }
        return makeOk;
    }
}
