/*
 * Runs the in-game UI layer. It forwards screen pushes and pops to the ScreenManager on the same
 * object, shows GameHUD on Start and refreshes it through Tick. It also toggles the daily mission,
 * mission completed and boss warning panels. The mission completed panel opens whenever
 * DailyMissionManager reports a finished daily mission.
 */
using RenveVo.StateMachine;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScreenManager))]
public class UIGame : Singleton<UIGame>
{
    public UIDailyMissionInGame dailyMission;
    public UIMissionCompleted missionCompleted;
    public UIBossWarning bossWarning;
    private ScreenManager m_ScreenMgr;
    private GameHUD m_GameHUD;

    protected override void OnAwake()
    {
        base.OnAwake();
        m_ScreenMgr = GetComponent<ScreenManager>();
        m_GameHUD = transform.GetComponentInChildren<GameHUD>();
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static event from calling into
        // a disabled or destroyed instance.
        DailyMissionManager.onCompleteDailyMission += OnDailyMissionComplete;
    }

    void OnDisable()
    {
        DailyMissionManager.onCompleteDailyMission -= OnDailyMissionComplete;
    }

    protected void Start()
    {
        m_ScreenMgr.PushScreen("GameHUD");
    }

    public void PushScreen(string screen)
    {
        m_ScreenMgr.PushScreen(screen);
    }

    public void HideAndPushScreen(string screen)
    {
        m_ScreenMgr.HideAndPushScreen(screen);
    }

    public void Pop()
    {
        m_ScreenMgr.Pop();
    }

    public void Tick(float dt)
    {
        // Calling this every tick keeps GameHUD's HP bar easing; dt itself is not used.
        m_GameHUD.UpdateHUD();
        UpdateCheat();
    }

    void UpdateCheat()
    {
    }

    public void ShowDailyMission(bool visible)
    {
        bool isShow = dailyMission.gameObject.activeInHierarchy;

        // Acting only on a change means a repeat call does not restart a fade. Hiding the daily
        // mission also unpauses the game.
        if (isShow != visible)
        {
            if (visible)
                dailyMission.FadeIn();
            else
            {
                dailyMission.FadeOut();
                Singleton<GameManager>.Instance.IsPause = false;
            }
        }

    }

    public void ShowMissionCompleted(bool visible, DailyMission mission = null)
    {
        bool isShow = missionCompleted.gameObject.activeInHierarchy;

        if (isShow != visible)
        {
            if (visible)
                missionCompleted.FadeIn(mission);
            else
                missionCompleted.FadeOut();
        }
    }

    void OnDailyMissionComplete(DailyMission mission)
    {
        ShowMissionCompleted(true, mission);
    }
    public void ShowBossWarning(bool visible)
    {
        bool isShow = bossWarning.gameObject.activeInHierarchy;

        if (isShow != visible)
        {
            if (visible)
                bossWarning.FadeIn();
            else
                bossWarning.FadeOut();
        }
    }
}
