/*
 * Holds the player's saved progress and settings on top of PlayerPrefs. Load, which Start runs,
 * reads currencies, vehicle upgrades and powerup levels into fields. Their setters and Do methods
 * then update the field and the stored key together. Most other properties read and write
 * PlayerPrefs directly on each access, and every write is followed by PlayerPrefs.Save. The arrays
 * stay null until Load has run, so upgrade and powerup lookups need it first.
 */
using System;
using UnityEngine;

public class Profile : Singleton<Profile>
{
    /// <summary>
    /// One entry per vehicle, indexed by the VehicleType value; filled by LoadUpgradeData or
    /// replaced by RestoreUpgradeData.
    /// </summary>
    protected UpgradeData[] m_UpgradeDatas;
    /// <summary>
    /// One level per PowerupType value, indexed by that value.
    /// </summary>
    protected int[] m_PowerupsLevel;

    /// <summary>
    /// Cached copies of the currency keys. They hold 0 until LoadCurrencies gives them the stored
    /// value or its default.
    /// </summary>
    private int m_Energy = 0;
    private int m_Coin = 0;
    private int m_Gem = 0;

    public UpgradeData[] UpgradeList
    {
        get { return m_UpgradeDatas; }
        set { m_UpgradeDatas = value; }
    }

    public int[] PowerupLevel
    {
        get { return m_PowerupsLevel; }
        set { m_PowerupsLevel = value; }
    }

    /// <summary>
    /// The getter returns the cached value, so a key changed directly through PlayerPrefs is not
    /// seen here until the next Load.
    /// </summary>
    public int Coin
    {
        get { return m_Coin; }
        set
        {
            m_Coin = value;
            PlayerPrefs.SetInt("Coin", value);
            PlayerPrefs.Save();
        }
    }

    public int Gem
    {
        get { return m_Gem; }
        set
        {
            m_Gem = value;
            PlayerPrefs.SetInt("Gem", value);
            PlayerPrefs.Save();
        }
    }

    public int Energy
    {
        get { return m_Energy; }
        set
        {
            m_Energy = value;
            PlayerPrefs.SetInt("Energy", value);
            PlayerPrefs.Save();
        }
    }
    public int CurrentVehicle
    {
        // Returns 0 when the key is absent, so vehicle index 0 is current on a fresh install.
        get { return PlayerPrefs.GetInt("CurrentVehicle"); }
        set
        {
            PlayerPrefs.SetInt("CurrentVehicle", value);
            PlayerPrefs.Save();
        }
    }

    public int CurrentColor
    {
        get { return PlayerPrefs.GetInt("CurrentColor"); }
        set
        {
            PlayerPrefs.SetInt("CurrentColor", value);
            PlayerPrefs.Save();
        }
    }

    public int CurrentStage
    {
        // Reads are clamped to 0 through 5 while the setter stores the raw value, so after storing
        // 7 the getter returns 5.
        get { return Mathf.Clamp(PlayerPrefs.GetInt("CurrentStage"), 0, 5); }
        set
        {
            PlayerPrefs.SetInt("CurrentStage", value);
            PlayerPrefs.Save();
        }
    }

    public bool ClearStage
    {
        get { return PlayerPrefsX.GetBool("ClearStage"); }
        set
        {
            PlayerPrefsX.SetBool("ClearStage", value);
            PlayerPrefs.Save();
        }
    }
    public bool ClaimedStage
    {
        get { return PlayerPrefsX.GetBool("ClaimedStage"); }
        set
        {
            PlayerPrefsX.SetBool("ClaimedStage", value);
            PlayerPrefs.Save();
        }
    }


    public int HighScore
    {
        get { return PlayerPrefs.GetInt("HighScore"); }
        set
        {
            PlayerPrefs.SetInt("HighScore", value);
            PlayerPrefs.Save();
        }
    }

    public int Exp
    {
        get { return PlayerPrefs.GetInt("PlayerExp"); }
        set
        {
            PlayerPrefs.SetInt("PlayerExp", value);
            PlayerPrefs.Save();
        }
    }

    public string UserName
    {
        get { return PlayerPrefs.GetString("Username"); }
        set
        {
            PlayerPrefs.SetString("Username", value);
            PlayerPrefs.Save();
        }
    }

    #region Setting

    /// <summary>
    /// Music and sound default to on when nothing is stored yet.
    /// </summary>
    public bool Music
    {
        get { return PlayerPrefsX.GetBool("MusicSetting", true); }
        set
        {
            PlayerPrefsX.SetBool("MusicSetting", value);
            PlayerPrefs.Save();
        }
    }

    public bool Sound
    {
        get { return PlayerPrefsX.GetBool("SoundSetting", true); }
        set
        {
            PlayerPrefsX.SetBool("SoundSetting", value);
            PlayerPrefs.Save();
        }
    }

    public int TutorialStep
    {
        get { return PlayerPrefs.GetInt("TutorialStep", 0); }
        set
        {
            PlayerPrefs.SetInt("TutorialStep", value);
            PlayerPrefs.Save();
        }
    }

    public int GamePlayCount
    {
        get { return PlayerPrefs.GetInt("GamePlay", 0); }
        set
        {
            PlayerPrefs.SetInt("GamePlay", value);
            PlayerPrefs.Save();
        }
    }
    public bool TutorialFinish
    {
        get { return PlayerPrefsX.GetBool("TutorialFinish", false); }
        set
        {
            PlayerPrefsX.SetBool("TutorialFinish", value);
            PlayerPrefs.Save();
        }
    }

    public bool RateUs
    {
        get { return PlayerPrefsX.GetBool("RateUs", false); }
        set
        {
            PlayerPrefsX.SetBool("RateUs", value);
            PlayerPrefs.Save();
        }
    }

    public bool RemoveAds
    {
        get { return PlayerPrefsX.GetBool("RemoveAds", false); }
        set
        {
            PlayerPrefsX.SetBool("RemoveAds", value);
            PlayerPrefs.Save();
        }
    }

    public bool BuyStarterPack
    {
        get { return PlayerPrefsX.GetBool("BuyStarterPack", false); }
        set
        {
            PlayerPrefsX.SetBool("BuyStarterPack", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Defaults to 0.5 until a value is stored.
    /// </summary>
    public float Sensivity
    {
        get { return PlayerPrefs.GetFloat("Sensivity", 0.5f); }
        set
        {
            PlayerPrefs.SetFloat("Sensivity", value);
            PlayerPrefs.Save();
        }
    }

    public DateTime JoinTime
    {
        get { return GetDataTime("JoinTime"); }
        set { SaveDataTime("JoinTime", value); }
    }

    public bool FirstLaunched
    {
        get { return PlayerPrefsX.GetBool("FirstLaunchedGame"); }
        set
        {
            PlayerPrefsX.SetBool("FirstLaunchedGame", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gives whole days since the stored join time, so a gap of 3 days and 20 hours gives 3. It
    /// depends on InitFirstLaunched having written JoinTime.
    /// </summary>
    public int DayFromInstall { get { return DateTime.Now.Subtract(DateTime.Parse(PlayerPrefs.GetString("JoinTime"))).Days; } }


    public void SaveDataTime(string key, DateTime timeCurrent)
    {
        // ToString with no format uses the current culture, and DateTime.Parse in GetDataTime
        // reads it back with that same culture.
        PlayerPrefs.SetString(key, timeCurrent.ToString());
        PlayerPrefs.Save();
    }

    public DateTime GetDataTime(string key)
    {
        return DateTime.Parse(PlayerPrefs.GetString(key));
    }

    #endregion

    void Start()
    {
        Load();
    }

    /// <summary>
    /// InitFirstLaunched runs first so JoinTime exists before anything reads it. The arrays are
    /// built here before other code asks for upgrades or powerups.
    /// </summary>
    public void Load()
    {
        InitFirstLaunched();
        LoadCurrencies();
        LoadUpgradeData();
        LoadPowerupsData();

        // The stage clear and claim flags are reset on every Load, so they last only within one
        // session.
        ClearStage = false;
        ClaimedStage = false;
    }

    void InitFirstLaunched()
    {
        // FirstLaunched stays true once the first run sets it, so JoinTime keeps the time of that
        // first launch.
        if (FirstLaunched)
            return;
        FirstLaunched = true;
        JoinTime = DateTime.Now;
    }

    void LoadPowerupsData()
    {
        // One level for each PowerupType value before Count.
        int numOfPowerUps = (int)PowerupType.Count;
        m_PowerupsLevel = new int[numOfPowerUps];

        for (int i = 0; i < numOfPowerUps; ++i)
        {
            // A powerup with no stored key starts at level 0.
            m_PowerupsLevel[i] = PlayerPrefs.GetInt("Powerups_" + i);
        }
    }

    void LoadCurrencies()
    {
        // On a fresh install the defaults are 10 energy, 100 coins and 10 gems.
        m_Energy = PlayerPrefs.GetInt("Energy", 10);
        m_Coin = PlayerPrefs.GetInt("Coin", 100);
        m_Gem = PlayerPrefs.GetInt("Gem", 10);
    }

    void LoadUpgradeData()
    {
        int NumVehicles = GameConfig.NUM_VEHICLE;
        m_UpgradeDatas = new UpgradeData[NumVehicles];

        for (int i = 0; i < NumVehicles; i++)
        {
            //Load from PlayerPref
            int mainGun = PlayerPrefs.GetInt("MainWeapon_" + i, 0);
            int armorGun = PlayerPrefs.GetInt("ArmorWeapon_" + i, 0);
            // With no stored level, side and turret weapons default to -1, while main gun and
            // armor default to 0.
            int sideGun = PlayerPrefs.GetInt("SideWeapon_" + i, -1);
            int turretGun = PlayerPrefs.GetInt("TurretWeapon_" + i, -1);
            // Vehicle 0 counts as unlocked whatever is stored.
            bool unlocked = i == 0 || PlayerPrefsX.GetBool("Vehicle_" + i);

            // A color slot holding 1 counts as owned. Slot 0 is set to 1 here and never read from
            // storage, so every vehicle loads with its first color owned.
            int[] colors = new int[GameConfig.NUM_VEHICLE_COLOR];

            colors[0] = 1;
            for (int j = 1; j < GameConfig.NUM_VEHICLE_COLOR; ++j)
            {
                // The key joins the vehicle and color indexes with no separator; for example,
                // vehicle 1 color 2 gives VehicleColor_12.
                colors[j] = PlayerPrefs.GetInt("VehicleColor_" + i + j);
            }

            UpgradeData data = new UpgradeData();
            data.unlocked = unlocked;
            data.mainGun = mainGun;
            data.armor = armorGun;

            data.sideGun = sideGun;
            data.turretGun = turretGun;
            data.colors = colors;

            m_UpgradeDatas[i] = data;
        }
    }

    public bool IsUnlockedVehicle(VehicleType vehicleType)
    {
        int type = (int)vehicleType;

        return m_UpgradeDatas[type].unlocked;
    }
    public void UnlockedVehicle(VehicleType vehicleType)
    {
        int type = (int)vehicleType;
        m_UpgradeDatas[type].unlocked = true;
        PlayerPrefsX.SetBool("Vehicle_" + type, true);
        PlayerPrefs.Save();
    }

    public bool IsUnlockedColor(VehicleType vehicleType, VehicleColor color)
    {
        // A color counts as unlocked only if its vehicle is unlocked too. An owned color on a
        // locked vehicle returns false.
        bool isVehicleUnlock = IsUnlockedVehicle(vehicleType);

        int type = (int)vehicleType;
        int c = (int)color;
        UpgradeData data = m_UpgradeDatas[type];
        bool isColorUnlock = data.colors[c] == 1;

        return isVehicleUnlock && isColorUnlock;
    }

    public UpgradeData GetUpgradeData(VehicleType vehicleType)
    {
        int type = (int)vehicleType;
        return m_UpgradeDatas[type];
    }

    public UpgradeData GetCurrentVehicleUpgradeData()
    {
        // Indexes by the stored CurrentVehicle, which defaults to 0.
        int vehicle = Singleton<Profile>.Instance.CurrentVehicle;
        return m_UpgradeDatas[vehicle];
    }

    /// <summary>
    /// Each Do method writes the new level into the cached entry and under the same key that
    /// LoadUpgradeData reads, so the change survives the next Load.
    /// </summary>
    public void DoUpgradeMainGun(VehicleType vehicleType, int level)
    {
        int type = (int)vehicleType;

        //Update buffer
        m_UpgradeDatas[type].mainGun = level;

        //Update DB
        PlayerPrefs.SetInt("MainWeapon_" + type, level);
        PlayerPrefs.Save();
    }

    public void DoUpgradeArmor(VehicleType vehicleType, int level)
    {
        int type = (int)vehicleType;

        //Update buffer
        m_UpgradeDatas[type].armor = level;

        //Update DB
        PlayerPrefs.SetInt("ArmorWeapon_" + type, level);
        PlayerPrefs.Save();
    }

    public void DoUpgradeSideGun(VehicleType vehicleType, int level)
    {
        int type = (int)vehicleType;

        //Update buffer
        m_UpgradeDatas[type].sideGun = level;

        //Update DB
        PlayerPrefs.SetInt("SideWeapon_" + type, level);
        PlayerPrefs.Save();
    }

    public void DoUpgradeTurretGun(VehicleType vehicleType, int level)
    {
        int type = (int)vehicleType;

        //Update buffer
        m_UpgradeDatas[type].turretGun = level;

        //Update DB
        PlayerPrefs.SetInt("TurretWeapon_" + type, level);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Marks the color as owned with the value 1 that IsUnlockedColor checks for.
    /// </summary>
    public void DoBuyColor(VehicleType vehicleType, VehicleColor color)
    {
        int type = (int)vehicleType;
        int c = (int)color;

        //Update buffer
        m_UpgradeDatas[type].colors[c] = 1;

        //Update DB
        PlayerPrefs.SetInt("VehicleColor_" + type + c, 1);
        PlayerPrefs.Save();
    }

    public int GetPowerupsLevel(PowerupType powerupType)
    {
        return m_PowerupsLevel[(int)powerupType];
    }
    #region Loader, saver

    public void RestorePowerupLevel(int[] levels)
    {
        // The passed array becomes the cache itself, and its length decides how many Powerups_
        // keys are written.
        m_PowerupsLevel = levels;

        for (int i = 0; i < m_PowerupsLevel.Length; ++i)
        {
            PlayerPrefs.SetInt("Powerups_" + i, m_PowerupsLevel[i]);
        }
        PlayerPrefs.Save();
    }

    public void RestoreUpgradeData(UpgradeData[] data)
    {
        // The passed array replaces the cache. Each vehicle's weapons, unlock flag and colors from
        // slot 1 up are then written back.
        m_UpgradeDatas = data;

        for (int i = 0; i < m_UpgradeDatas.Length; i++)
        {
            UpgradeData d = m_UpgradeDatas[i];

            PlayerPrefs.SetInt("MainWeapon_" + i, d.mainGun);
            PlayerPrefs.SetInt("ArmorWeapon_" + i, d.armor);
            PlayerPrefs.SetInt("SideWeapon_" + i, d.sideGun);
            PlayerPrefs.SetInt("TurretWeapon_" + i, d.turretGun);

            PlayerPrefsX.SetBool("Vehicle_" + i, d.unlocked);

            //Dont set default color
            for (int j = 1; j < GameConfig.NUM_VEHICLE_COLOR; ++j)
            {
                // Slot 0 is skipped because LoadUpgradeData sets it to 1 without reading a key.
                PlayerPrefs.SetInt("VehicleColor_" + i + j, d.colors[j]);
            }
        }
        PlayerPrefs.Save();
    }
    #endregion

    /// <summary>
    /// Raises the level by one, so 2 becomes 3, and stores it under the Powerups_ key that
    /// LoadPowerupsData reads.
    /// </summary>
    public void DoUpgradePowerups(PowerupType powerupType)
    {
        int type = (int)powerupType;

        //Update buffer
        m_PowerupsLevel[type] = m_PowerupsLevel[type] + 1;

        //Update DB
        PlayerPrefs.SetInt("Powerups_" + type, m_PowerupsLevel[type]);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Static helpers that write any key and flush at once without needing the instance.
    /// </summary>
    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
