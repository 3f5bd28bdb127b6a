using DemoObserver;
using UnityEngine;

/// <summary>
/// The menu's home screen. Play spends one energy and starts a race; the badges flag a mission
/// to claim and a weapon the balances can upgrade.
/// </summary>
public class UIMainMenu : BaseUI
{
    [Header("Badges")]
    public GameObject badgeGarage;
    public GameObject badgeMissions;

    protected override void OnEnable()
    {
        base.OnEnable();
        this.RegisterListener(EventID.OnCheckNotification, (param) => CheckNotification());
    }

    private void OnDisable()
    {
        this.RemoveListener(EventID.OnCheckNotification);
    }

    public override void FadeIn()
    {
        base.FadeIn();
        CheckNotification();
    }

    private void CheckNotification()
    {
        badgeGarage.SetActive(DataManager.Instance.CanUpgradeWeapon());
        badgeMissions.SetActive(DailyMissionManager.Instance.HasMissionCompleted());
    }

    public void BtnPlay()
    {
        Profile profile = Profile.Instance;
        if (profile.Energy > 0)
        {
            SoundManager.Instance.PlayOneShot(SoundType.UIGameStart);
            profile.Energy -= 1;
            // Starts the refill countdown when this spend took the energy below full.
            EnergyManager.Instance.ActionSubtractKey();
            this.PostEvent(EventID.OnTopBarUpdate);
            SceneLoader.Instance.LoadScene("Scenes/Game");
        }
        else
        {
            SoundManager.Instance.PlayOneShot(SoundType.UIFail);
            PopupManager.Instance.ShowNotification(PopupType.MoreEnergy, "Not enough energy", "Not enough energy!", "More energy");
            GAManager.Instance.TrackNoEnergy(profile.GamePlayCount);
        }
    }

    public void BtnGarage()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIEnterGarage);
        MainMenuManager.Instance.HideAndPushScreen("Upgrade");
    }

    public void BtnMissions()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeIn);
        MainMenuManager.Instance.HideAndPushScreen("DailyMission");
    }
}
