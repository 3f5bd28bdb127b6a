/*
 * Shows the run's score, coins, score-to-boss value and an HP bar on the in-game HUD. FadeIn sets
 * the boss icon from the current stage info and fills the texts once. UpdateHUD must then be
 * called every frame so the texts follow PlayerStats and the HP bar keeps easing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHUD : BaseUI
{
    [Space(2)]
    [Header("HUD components")]
    public Text txtScore;
    public Text txtCoin;
    public Text txtBossScore;
    public Image imgFillHP;
    public Image imgBoss;

    protected float m_RefVelocity;
   
    public override void FadeIn()
    {
        base.FadeIn();
        Init();
    }

    public override void FadeOut()
    {
        base.FadeOut();
    }

    private void Init()
    {
        var stageInfo = Singleton<DataManager>.Instance.CurrentStageInfo();
        imgBoss.sprite = stageInfo.bossHudIcon;

        txtBossScore.text = Singleton<PlayerStats>.Instance.ScoreToBoss.ToString();

        UpdateHUD();
    }

    public void UpdateHUD()
    {
        txtScore.text = Singleton<PlayerStats>.Instance.TotalScore.ToString();
        txtCoin.text = Singleton<PlayerStats>.Instance.coinsCollected.ToString();
        txtBossScore.text = Singleton<PlayerStats>.Instance.ScoreToBoss.ToString();

        // SmoothDamp moves the fill only part of the way per call and keeps its velocity in
        // m_RefVelocity between calls. A drop from 1 to 0.5 therefore settles over roughly 0.15
        // seconds of repeated calls.
        imgFillHP.fillAmount = Mathf.SmoothDamp(imgFillHP.fillAmount, Singleton<Player>.Instance.HPPercentage, ref m_RefVelocity, .15f);

    }
}
