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

    public override void FadeIn()
    {
        base.FadeIn();
        txtCost.text = GameManager.Instance.ReviveCost.ToString();
    }

    /// <summary>
    /// GameOver offers this screen only when the gems cover the cost (GameManager.CanRevive).
    /// </summary>
    public void BtnRevive()
    {
        GAManager.Instance.TrackRevive(GameManager.Instance.ReviveCost);
        DailyMissionManager.Instance.SmartIncrease(PropertyDailyType.Revive);
        SoundManager.Instance.PlayOneShot(SoundType.Revive);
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
