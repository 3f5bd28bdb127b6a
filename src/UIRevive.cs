using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The revive offer after a crash: pay the gems and the run goes on, or see the game-over board.
/// </summary>
public class UIRevive : ScalePopup
{
    [Header("Components")]
    public Text txtCost;

    /// <summary>
    /// The game scene is loaded anew for each run, so this counts the revives of this run.
    /// </summary>
    private int m_RevivesUsed;

    public override void FadeIn()
    {
        base.FadeIn();
        txtCost.text = DataManager.Instance.GetCostRevive(m_RevivesUsed).ToString();
    }

    /// <summary>
    /// GameOver offers this screen only when the gems cover the cost (GameManager.CanRevive).
    /// </summary>
    public void BtnRevive()
    {
        GAManager.Instance.TrackRevive(DataManager.Instance.GetCostRevive(m_RevivesUsed));
        DailyMissionManager.Instance.SmartIncrease(PropertyDailyType.Revive);
        SoundManager.Instance.PlayOneShot(SoundType.Revive);
        m_RevivesUsed++;
        UIGame.Instance.Pop();
        GameManager.Instance.Revive();
        this.PostEvent(EventID.OnTopBarUpdate);
    }

    public void BtnSkip()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIClick);
        UIGame.Instance.HideAndPushScreen("GameOver");
    }
}
