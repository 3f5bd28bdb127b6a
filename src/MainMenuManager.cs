using RenveVo.StateMachine;
using UnityEngine;

/// <summary>
/// The menu scene's screens (MainMenu, Upgrade, CarShop, Pickup, DailyMission); shows the main
/// menu at start.
/// </summary>
[RequireComponent(typeof(ScreenManager))]
public class MainMenuManager : Singleton<MainMenuManager>
{
    private ScreenManager m_ScreenMgr;

    protected override void OnAwake()
    {
        base.OnAwake();
        m_ScreenMgr = GetComponent<ScreenManager>();
    }

    private void Start()
    {
        m_ScreenMgr.PushScreen("MainMenu");
    }

    public void PushScreen(string screen)
    {
        m_ScreenMgr.PushScreen(screen);
    }

    /// <summary>
    /// Hides the current screen before pushing, where PushScreen shows the new screen above it.
    /// </summary>
    public void HideAndPushScreen(string screen)
    {
        m_ScreenMgr.HideAndPushScreen(screen);
    }

    public void Pop()
    {
        m_ScreenMgr.Pop();
    }
}
