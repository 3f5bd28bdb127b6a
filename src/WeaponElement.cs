/*
 * One weapon entry in the upgrade list. Clicking it posts OnWeaponDetailShow with its weapon type.
 * Refresh lights the level pips from the current vehicle's upgrade data and shows a notice when
 * DataManager reports that the weapon can be upgraded.
 */
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

public class WeaponElement : MonoBehaviour
{
    public WeaponType weaponType;
    public GameObject[] levelObjs;
    public GameObject notification;
    private Button m_Button;

    private void Awake()
    {
        m_Button = GetComponent<Button>();
    }

    /// <summary>
    /// The listener is added on enable and removed on disable, so re-enabling does not stack
    /// duplicate handlers; m_Button is cached in Awake, which runs before the first OnEnable.
    /// </summary>
    private void OnEnable()
    {
        m_Button.onClick.AddListener(UpgradeWeapon);
    }

    private void OnDisable()
    {
        m_Button.onClick.RemoveListener(UpgradeWeapon);
    }

    private void UpgradeWeapon()
    {
        this.PostEvent(EventID.OnWeaponDetailShow, weaponType);
    }

    public void Refresh()
    {
        UpgradeData d = Singleton<Profile>.Instance.GetCurrentVehicleUpgradeData();

        switch (weaponType)
        {
            case WeaponType.MainGun:
                ActiveLevel(d.mainGun);
                break;

            case WeaponType.Armor:
                ActiveLevel(d.armor);
                break;

            case WeaponType.SideGun:
                ActiveLevel(d.sideGun);
                break;

            case WeaponType.TurretGun:
                ActiveLevel(d.turretGun);
                break;
        }

        bool noti = Singleton<DataManager>.Instance.CanUpgradeWeapon(weaponType);
        notification.SetActive(noti);
    }

    private void ActiveLevel(int level)
    {
        for (int i = 0; i < levelObjs.Length; i++)
        {
            // Null entries are skipped, so the pip array may have gaps.
            if (levelObjs[i] != null)
            {
                levelObjs[i].SetActive(level >= i);
            }
        }
    }
}
