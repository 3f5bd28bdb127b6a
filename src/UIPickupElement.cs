/*
 * One power-up row. Refresh reads the power-up's data and the player's level, then draws the name,
 * description, price and level pips. Upgrade spends coins to raise the level by one, then redraws
 * and posts OnTopBarUpdate.
 */
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

public class UIPickupElement : MonoBehaviour
{
    public PowerupType powerupType;

    [Header("Components")]
    public Text txtName;

    public Text txtDesc;
    public Text txtPrice;
    public Button btnUpgrade;
    public GameObject levelObj;
    public GameObject[] levelSprite;

    protected int m_Level;

    private void Start()
    {
        btnUpgrade.onClick.AddListener(Upgrade);
    }

    public void Refresh()
    {
        PowerupData d = Singleton<DataManager>.Instance.GetPowerupData(powerupType);
        m_Level = Singleton<Profile>.Instance.GetPowerupsLevel(powerupType);
        // Level 9 counts as max: from there the upgrade button is hidden and the price text is not
        // updated.
        bool isMaxLevel = IsMaxLevel(m_Level);

        txtName.text = d.name;
        txtDesc.text = d.description;
        btnUpgrade.gameObject.SetActive(!isMaxLevel);
        if (!isMaxLevel)
        {
            txtPrice.text = d.GetUpgradeCost(m_Level).ToString();
        }

        ActiveLevel(m_Level);
    }

    private void ActiveLevel(int level)
    {
        // Above level 9 the whole pip group is hidden; at or below it, pip i is on when level >=
        // i, so level 2 lights pips 0, 1 and 2.
        bool active = level > 9;
        levelObj.gameObject.SetActive(!active);

        if (active) return;

        for (int i = 0; i < levelSprite.Length; i++)
        {
            levelSprite[i].SetActive(level >= i);
        }
    }

    private bool IsMaxLevel(int level)
    {
        return level >= 9;
    }

    private void Upgrade()
    {
        PowerupData d = Singleton<DataManager>.Instance.GetPowerupData(powerupType);
        m_Level = Singleton<Profile>.Instance.GetPowerupsLevel(powerupType);
        // The level is reread from Profile and the cost is that of the current level; for example,
        // level 4 pays GetUpgradeCost(4) and moves to 5.
        int price = d.GetUpgradeCost(m_Level);
        int upgradeLevel = m_Level + 1;

        if (Singleton<Profile>.Instance.Coin >= price)
        {
            Debug.Log("DoUpgrade " + powerupType + " to " + upgradeLevel);
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIUpgradeWeapon);
            Singleton<Profile>.Instance.Coin -= price;
            Singleton<Profile>.Instance.DoUpgradePowerups(powerupType);
            m_Level = upgradeLevel;
            Singleton<FBAnalytics>.Instance.TrackUpgradePowerup(powerupType.ToString(), upgradeLevel);

            Refresh();
            this.PostEvent(EventID.OnTopBarUpdate);
        }
        else
        {
            Singleton<PopupManager>.Instance.ShowNotification(PopupType.MoreCoins, "Not enough Coins", "Not enough coins!", "More coins");
        }
    }
}
