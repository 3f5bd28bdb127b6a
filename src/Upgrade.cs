/*
 * Runs the vehicle upgrade screen: a vehicle model plus three sliding side panels for the weapon
 * list, weapon detail and color board. FadeIn resets the panels, registers event listeners, spawns
 * the current vehicle and slides the weapon list in. FadeOut slides the list out, unregisters the
 * listeners and destroys the model. The panels reach this class through events: WeaponElement,
 * WeaponList, WeaponDetail and ColorBoard post show, upgrade and color events that are handled
 * here. Each tween is kept in a fixed slot of m_LTDescrs so OnDisable can cancel the running ones.
 */
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : BaseUI
{
    /// <summary>
    /// Names the panel being left; it is passed with OnWeaponListShow so ShowWeaponList knows which
    /// panel to slide out first.
    /// </summary>
    public enum SubPanel
    {
        None,
        WeaponDetail,
        ColorBoard
    };

    [Header("Components")]
    public RectTransform rectWeaponList;

    public RectTransform rectWeaponDetail;
    public RectTransform rectColorBoard;
    public RectTransform rectBottom;
    public ParticleSystem fxUpgrade;

    [HideInInspector]
    public Vehicle vehicle;

    [SerializeField]
    private WeaponList m_WeaponList;

    [SerializeField]
    private WeaponDetail m_WeaponDetail;

    [SerializeField]
    private ColorBoard m_ColorBoard;

    [Header("Anim settings")]
    public float animFadeInTime = 0.1f;

    public float animFadeOutTime = 0.1f;
    /// <summary>
    /// One slot per tween kind: 0/1 weapon list in/out, 2/3 detail in/out, 4/5 color board in/out.
    /// A new tween overwrites its slot.
    /// </summary>
    protected LTDescr[] m_LTDescrs = new LTDescr[6];

    private void Awake()
    {
        Debug.Log(gameObject.name + " Awake");
        fxUpgrade.gameObject.SetActive(false);
    }

    protected void AddListeners()
    {
        // Each payload is cast to the type its sender posts; a payload of another type fails the
        // cast.
        this.RegisterListener(EventID.OnWeaponListShow, (param) => ShowWeaponList((SubPanel)param));
        this.RegisterListener(EventID.OnWeaponDetailShow, (param) => ShowWeaponDetail((WeaponType)param));
        this.RegisterListener(EventID.OnColorBoardShow, (param) => ShowColorBoard());
        this.RegisterListener(EventID.OnUpgradeVehicle, (param) => RefreshVehicle((WeaponType)param));
        this.RegisterListener(EventID.OnChooseColor, (param) => ChooseColor((VehicleColor)param));
    }

    private void RemoveListeners()
    {
        this.RemoveListener(EventID.OnWeaponListShow);
        this.RemoveListener(EventID.OnWeaponDetailShow);
        this.RemoveListener(EventID.OnColorBoardShow);
        this.RemoveListener(EventID.OnUpgradeVehicle);
        this.RemoveListener(EventID.OnChooseColor);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected void OnDisable()
    {
        // Cancels the last tween stored in each slot by id so none keeps moving a panel once the
        // screen is disabled.
        for (int i = 0; i < m_LTDescrs.Length; i++)
        {
            if (m_LTDescrs[i] != null)
            {
                LeanTween.cancel(m_LTDescrs[i].id);
            }
        }
    }

    // UI logic

    public override void FadeIn()
    {
        base.FadeIn();
        // All three panels start off screen at -300 so the first fade-in always slides from the
        // same place, whatever state the last visit left them in.
        rectWeaponList.anchoredPosition = new Vector2(-300f, 0);
        rectWeaponDetail.anchoredPosition = new Vector2(-300f, 0);
        rectColorBoard.anchoredPosition = new Vector2(-300f, 0);
        Singleton<UIBackground>.Instance.SetBackgroundVisible(UIBackground.Type.UpgradeCar);

        // Listeners are added on each FadeIn and removed in FadeOut, so these two calls must stay
        // paired.
        AddListeners();

        SpawnVehicle();
        ShowWeaponList();
        Singleton<FBAnalytics>.Instance.TrackScreen("Upgrade", "Upgrade");
    }

    public override void FadeInEnd()
    {
        Singleton<TutorialManager>.Instance.CheckTutorial(2);
    }

    public override void FadeOut()
    {
        base.FadeOut();
        FadeOutWeaponList();
        RemoveListeners();
        DestroyVehicle();
    }

    public override void FadeOutEnd()
    {
        base.FadeOutEnd();
        Singleton<UIBackground>.Instance.SetBackgroundVisible(UIBackground.Type.UpgradeCar, false);
    }

    private void ShowWeaponList(SubPanel from = SubPanel.None)
    {
        // When coming back from a sub-panel, the list fades in only after that panel's slide-out
        // completes; from None it fades in at once. For example, ColorBoard.Close posts
        // ColorBoard, so FadeOutColorBoard runs with FadeInWeaponList as its completion.
        if (from == SubPanel.WeaponDetail)
        {
            FadeOutWeaponDetail(FadeInWeaponList);
        }
        else if (from == SubPanel.ColorBoard)
        {
            FadeOutColorBoard(FadeInWeaponList);
        }
        else
        {
            FadeInWeaponList();
        }
        // Runs right away rather than after the tween, so the levels are current by the time the
        // list shows.
        RefreshWeaponList();
    }

    private void ShowColorBoard()
    {
        FadeOutWeaponList(FadeInColorBoard);
    }

    public void RefreshWeaponList()
    {
        m_WeaponList.RefreshAll();
    }

    public void RefreshVehicle(WeaponType weaponType)
    {
        // Reached through OnUpgradeVehicle after a purchase: plays the upgrade effect, calls Init
        // on the model again and animates the upgraded weapon.
        fxUpgrade.gameObject.SetActive(true);
        fxUpgrade.Play();
        vehicle.Init();
        vehicle.AnimateWeapon(weaponType);
        this.PostEvent(EventID.OnTopBarUpdate);
    }

    private void ChooseColor(VehicleColor color)
    {
        // Shows a color on the model as soon as it is picked on the color board, whether it is
        // owned or not.
        vehicle.SetColor(color);
    }

    private void ShowWeaponDetail(WeaponType type)
    {
        Debug.Log("ShowWeaponDetail " + type);
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFadeIn);
        FadeOutWeaponList(FadeInWeaponDetail);
        RefreshWeaponDetail(type);
    }

    private void RefreshWeaponDetail(WeaponType type)
    {
        m_WeaponDetail.Refresh(type);
    }

    private void SpawnVehicle()
    {
        int vehicleType = Singleton<Profile>.Instance.CurrentVehicle;
        int colorType = Singleton<Profile>.Instance.CurrentColor;
        GameObject objVehicle = Singleton<ResourcesManager>.Instance.prefabVehicles[vehicleType];
        // The model spawns at y -8 and rises to 0 over fadeInTime after a 0.3 s delay.
        Vector3 spawnPosition = new Vector3(0.82f, -8f, 0f);
        GameObject currentVehicle = Instantiate(objVehicle, spawnPosition, Quaternion.identity);
        LeanTween.moveY(currentVehicle, 0f, fadeInTime).setDelay(0.3f).setEase(LeanTweenType.easeInOutSine).setIgnoreTimeScale(true);
        // The spawned Vehicle is kept so ChooseColor, RefreshVehicle and DestroyVehicle act on it;
        // FadeOut destroys it, so each FadeIn makes a fresh one.
        vehicle = currentVehicle.GetComponent<Vehicle>();
        vehicle.Init();
        vehicle.SetColor((VehicleColor)colorType);
    }

    private void DestroyVehicle()
    {
        Destroy(vehicle.gameObject);
    }

    private void FadeInWeaponList()
    {
        if (rectWeaponList != null)
        {
            m_LTDescrs[0] = LeanTween.moveX(rectWeaponList, 0f, animFadeInTime).setEase(LeanTweenType.easeInOutCirc).setIgnoreTimeScale(true);
        }
    }

    private void FadeOutWeaponList(System.Action onComplete = null)
    {
        if (rectWeaponList != null)
        {
            m_LTDescrs[1] = LeanTween.moveX(rectWeaponList, -300f, animFadeOutTime).setEase(LeanTweenType.easeInOutCirc).setOnComplete(onComplete).setIgnoreTimeScale(true);
        }
    }

    private void FadeInWeaponDetail()
    {
        m_LTDescrs[2] = LeanTween.moveX(rectWeaponDetail, 0f, animFadeInTime).setEase(LeanTweenType.easeInOutCirc).setIgnoreTimeScale(true);
    }

    private void FadeOutWeaponDetail(System.Action onComplete = null)
    {
        m_LTDescrs[3] = LeanTween.moveX(rectWeaponDetail, -300f, animFadeOutTime).setEase(LeanTweenType.easeInOutCirc).setOnComplete(onComplete).setIgnoreTimeScale(true);
    }

    private void FadeInColorBoard()
    {
        m_LTDescrs[4] = LeanTween.moveX(rectColorBoard, 0f, animFadeInTime).setEase(LeanTweenType.easeInOutCirc).setIgnoreTimeScale(true);
    }

    private void FadeOutColorBoard(System.Action onComplete = null)
    {
        if (rectColorBoard != null)
        {
            m_LTDescrs[5] = LeanTween.moveX(rectColorBoard, -300, animFadeOutTime).setEase(LeanTweenType.easeInOutCirc).setOnComplete(onComplete).setIgnoreTimeScale(true);
        }
    }

    public void Back()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFadeOut);
        Singleton<MainMenuManager>.Instance.HideAndPushScreen("MainMenu");
    }

    public void BtnCarShop()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFadeIn);
        Singleton<MainMenuManager>.Instance.HideAndPushScreen("CarShop");
    }

    public void BtnPickup()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFadeIn);
        Singleton<MainMenuManager>.Instance.PushScreen("Pickup");
    }
}
