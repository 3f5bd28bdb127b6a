/*
 * Shows one weapon of the current vehicle and lets the player unlock or upgrade it. Refresh loads
 * the weapon's data and the vehicle's stored level into m_WeaponType, m_WeaponData and m_Level,
 * which BtnBuy later relies on. Level -1 means not owned and is bought with gems, levels 0 to 8
 * are upgraded with coins, and at 9 or more there is no buy button. After a purchase the panel
 * refreshes itself and posts OnUpgradeVehicle so Upgrade replays the effect on the model. Close
 * posts OnWeaponListShow tagged WeaponDetail to return to the list.
 */
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class WeaponDetail : MonoBehaviour
{
    [Header("Components")]
    public Text txtWeaponName;

    public Text txtWeaponDescription;
    public Image[] weaponSprites;
    public GameObject[] levelObjs;
    public Button btnBuy;
    public GameObject coinIcon;
    public GameObject gemIcon;
    public Text txtPrice;

    private VehicleType m_CurrentVehicle;
    private WeaponData m_WeaponData;
    private WeaponType m_WeaponType;
    private int m_Level;

    // MonoBehaviour functions

    private void OnEnable()
    {
        // While this panel is enabled, other code can redraw it by posting OnRefreshWeaponDetail
        // with a WeaponType.
        this.RegisterListener(EventID.OnRefreshWeaponDetail, (param) => Refresh((WeaponType)param));
    }

    private void OnDisable()
    {
        this.RemoveListener(EventID.OnRefreshWeaponDetail);
    }

    // UI logic

    public void Close()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFadeOut);
        this.PostEvent(EventID.OnWeaponListShow, Upgrade.SubPanel.WeaponDetail);
    }

    public void Refresh(WeaponType type)
    {
        m_WeaponType = type;
        m_WeaponData = Singleton<DataManager>.Instance.GetWeaponData(type);
        UpgradeData upgradeData = Singleton<Profile>.Instance.GetCurrentVehicleUpgradeData();
        m_CurrentVehicle = (VehicleType)Singleton<Profile>.Instance.CurrentVehicle;

        txtWeaponName.text = m_WeaponData.name;
        txtWeaponDescription.text = m_WeaponData.description;
        int price = 0;
        // The value stays -1 if the weapon type matches none of the four cases, which then reads
        // as not owned.
        m_Level = -1;

        // Switches on the data's own weaponType, not on the type argument.
        switch (m_WeaponData.weaponType)
        {
            case WeaponType.MainGun:
                m_Level = upgradeData.mainGun;
                break;

            case WeaponType.Armor:
                m_Level = upgradeData.armor;
                break;

            case WeaponType.SideGun:
                m_Level = upgradeData.sideGun;
                break;

            case WeaponType.TurretGun:
                m_Level = upgradeData.turretGun;
                break;
        }
        ActiveLevel(m_Level);

        // At level 9 or more the price text and currency icons keep their previous values; only
        // the buy button is hidden later.
        if (m_Level < 9)
        {
            // Example: level 3 charges GetUpgradeCost(3, factor) in coins, and level -1 charges
            // m_WeaponData.price in gems.
            price = m_Level >= 0 ? m_WeaponData.GetUpgradeCost(m_Level, Singleton<DataManager>.Instance.CurrVehicleWeaponFactor) : m_WeaponData.price;
            // Gem icon for a locked weapon and coin icon for an owned one, matching the currency
            // BtnBuy will spend.
            gemIcon.SetActive(m_Level < 0);
            coinIcon.SetActive(m_Level >= 0);
            txtPrice.text = price.ToString();
        }

        DisplayWeaponItem(m_WeaponData.weaponType, m_Level);
    }

    /// <summary>
    /// Every sprite slot is hidden first so only this weapon type's slot shows: slot 0 is the main
    /// gun, 1 armor, 2 side gun and 3 turret gun.
    /// </summary>
    private void DisplayWeaponItem(WeaponType weaponType, int level)
    {
        for (int i = 0; i < weaponSprites.Length; i++)
        {
            weaponSprites[i].gameObject.SetActive(false);
        }

        switch (weaponType)
        {
            case WeaponType.MainGun:
                DisplayMainGunItem(m_Level);
                break;

            case WeaponType.Armor:
                DisplayArmorItem(m_Level);
                break;

            case WeaponType.SideGun:
                DisplaySideGunItem(m_Level);
                break;

            case WeaponType.TurretGun:
                DisplayTurretGunItem(m_Level);
                break;
        }
        // The same level-9 cap as the price check in Refresh.
        btnBuy.gameObject.SetActive(level < 9);
    }

    private void DisplayMainGunItem(int level)
    {
        int i = 0;
        weaponSprites[i].gameObject.SetActive(true);
        // A locked main gun shows the generic weapon sprite; an owned one shows the bullet sprite
        // for its level.
        if (level < 0)
        {
            weaponSprites[i].sprite = Singleton<ResourcesManager>.Instance.mainGunSprite;
        }
        else
        {
            weaponSprites[i].sprite = Singleton<ResourcesManager>.Instance.GetBulletTexture(BulletType.MainGun, level);
        }
        weaponSprites[i].SetNativeSize();
    }

    private void DisplayArmorItem(int level)
    {
        int i = 1;
        weaponSprites[i].gameObject.SetActive(true);
        // Armor has no locked branch and no native-size step: the level, even -1, goes straight to
        // the vehicle armor lookup.
        weaponSprites[i].sprite = Singleton<ResourcesManager>.Instance.GetVehicleArmorTexture(m_CurrentVehicle, level);
    }

    private void DisplaySideGunItem(int level)
    {
        int i = 2;
        weaponSprites[i].gameObject.SetActive(true);
        if (level < 0)
        {
            weaponSprites[i].sprite = Singleton<ResourcesManager>.Instance.sideGunSprite;
        }
        else
        {
            weaponSprites[i].sprite = Singleton<ResourcesManager>.Instance.GetBulletTexture(BulletType.SideGun, level);
        }
        weaponSprites[i].SetNativeSize();
    }

    private void DisplayTurretGunItem(int level)
    {
        int i = 3;
        weaponSprites[i].gameObject.SetActive(true);
        if (level < 0)
        {
            weaponSprites[i].sprite = Singleton<ResourcesManager>.Instance.turretGunSprite;
        }
        else
        {
            weaponSprites[i].sprite = Singleton<ResourcesManager>.Instance.GetBulletTexture(BulletType.TurretGun, level);
        }
        weaponSprites[i].SetNativeSize();
    }

    private void ActiveLevel(int level)
    {
        // Pip i is on when level >= i: level 2 lights pips 0 to 2, and level -1 lights none.
        for (int i = 0; i < levelObjs.Length; i++)
        {
            levelObjs[i].SetActive(level >= i);
        }
    }

    public void BtnBuy()
    {
        Debug.Log("BtnBuy " + m_WeaponType);

        // Uses the level cached by the last Refresh, so Refresh must have run for this weapon
        // first.
        if (m_Level < 0)
        {
            DoBuy();
        }
        else
        {
            DoUpgrade();
        }
    }

    private void DoBuy()
    {
        Debug.Log("DoBuy " + m_WeaponType);
        // Unlocking costs the flat gem price from the weapon data, unlike an upgrade, whose coin
        // cost depends on the level and the vehicle weapon factor.
        int price = m_WeaponData.price;

        if (Singleton<Profile>.Instance.Gem >= price)
        {
            Debug.Log("Unlock " + m_WeaponType);
            Singleton<Profile>.Instance.Gem -= price;
            // Only the side gun and turret gun have an unlock step here; unlocking sets their
            // level to 0.
            switch (m_WeaponData.weaponType)
            {
                case WeaponType.SideGun:
                    Singleton<Profile>.Instance.DoUpgradeSideGun(m_CurrentVehicle, 0);
                    break;

                case WeaponType.TurretGun:
                    Singleton<Profile>.Instance.DoUpgradeTurretGun(m_CurrentVehicle, 0);
                    break;
            }

            // Redraws with the new level, then tells Upgrade to play the effect on the model.
            Refresh(m_WeaponType);
            this.PostEvent(EventID.OnUpgradeVehicle, m_WeaponType);
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIUpgradeWeapon);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFail);
            Singleton<PopupManager>.Instance.ShowNotification(PopupType.MoreGems, "Not enough gems", "Not enough gems!", "More gems");
        }
    }

    private void DoUpgrade()
    {
        Debug.Log("DoUpgrade " + m_WeaponType);
        // The cost of going from m_Level to m_Level + 1; for example, level 5 pays
        // GetUpgradeCost(5, factor) and stores level 6.
        int price = m_WeaponData.GetUpgradeCost(m_Level, Singleton<DataManager>.Instance.CurrVehicleWeaponFactor);
        int upgradeLevel = m_Level + 1;

        if (Singleton<Profile>.Instance.Coin >= price)
        {
            Debug.Log("DoUpgrade " + m_WeaponType + " to " + upgradeLevel);
            Singleton<FBAnalytics>.Instance.TrackUpgradeWeapon((int)m_CurrentVehicle, m_WeaponType.ToString().ToLower(), upgradeLevel);
            Singleton<GAManager>.Instance.TrackUpgradeWeapon(Singleton<Profile>.Instance.CurrentVehicle, m_WeaponData.weaponType.ToString(), upgradeLevel);

            Singleton<Profile>.Instance.Coin -= price;
            // Each branch writes the new level to the matching Profile slot for this vehicle;
            // armor plays its own sound.
            switch (m_WeaponData.weaponType)
            {
                case WeaponType.MainGun:
                    Singleton<Profile>.Instance.DoUpgradeMainGun(m_CurrentVehicle, upgradeLevel);
                    Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIUpgradeWeapon);
                    break;

                case WeaponType.Armor:
                    Singleton<Profile>.Instance.DoUpgradeArmor(m_CurrentVehicle, upgradeLevel);
                    Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIUpgradeArmor);
                    break;

                case WeaponType.SideGun:
                    Singleton<Profile>.Instance.DoUpgradeSideGun(m_CurrentVehicle, upgradeLevel);
                    Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIUpgradeWeapon);
                    break;

                case WeaponType.TurretGun:
                    Singleton<Profile>.Instance.DoUpgradeTurretGun(m_CurrentVehicle, upgradeLevel);
                    Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIUpgradeWeapon);
                    break;
            }

            Refresh(m_WeaponType);
            this.PostEvent(EventID.OnUpgradeVehicle, m_WeaponData.weaponType);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFail);
            Singleton<PopupManager>.Instance.ShowNotification(PopupType.MoreCoins, "Not enough coins", "Not enough coins!", "More coins");
        }
    }
}
