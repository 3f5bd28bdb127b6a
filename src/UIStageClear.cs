using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown once the stage's boss score is reached: claiming flies the stage's bonus into the top
/// bar, moves on to the next stage and ends the run on the game-over board.
/// </summary>
public class UIStageClear : ScalePopup
{
    [Header("Components")]
    public Text txtStage;
    public Text txtCoin;
    public Text txtGem;
    public Text txtEnergy;

    public override void FadeIn()
    {
        base.FadeIn();
        StageInfo stage = DataManager.Instance.CurrentStageInfo();
        txtStage.text = stage.name + " clear";
        txtCoin.text = stage.bonusCoin.ToString();
        txtGem.text = stage.bonusGem.ToString();
        txtEnergy.text = stage.bonusEngery.ToString();
    }

    public void BtnClaim()
    {
        Profile profile = Profile.Instance;
        StageInfo stage = DataManager.Instance.CurrentStageInfo();
        SoundManager.Instance.PlayOneShot(SoundType.UIClaimReward);
        // The top bar adds the bonus as its icons land.
        this.PostEvent(EventID.OnClaimBonus, new Bonus(transform.position, stage.bonusCoin, stage.bonusGem, stage.bonusEngery));
        profile.ClaimedStage = true;
        GAManager.Instance.TrackStageClear(profile.CurrentStage, profile.CurrentVehicle, profile.GamePlayCount);
        profile.CurrentStage += 1;
        // The game-over board pays out the run and ends the clear's slow motion.
        UIGame.Instance.HideAndPushScreen("GameOver");
    }
}
