/*
 * Sends gameplay and shop analytics to GameAnalytics from a singleton. The singleton initializes
 * the SDK in OnAwake, so the tracking calls assume that has already happened. Each method builds a
 * colon-separated event id from fixed segments and its arguments. It then posts a progression
 * event for tutorial steps or a design event for everything else, attaching a numeric value when
 * one is passed.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class GAManager : Singleton<GAManager>
{
    #region Main

    public GAManager()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        Initialized();
    }

    void Initialized()
    {
        GameAnalytics.Initialize();
    }

    #endregion Main
    #region Gameplay
    /// <summary>
    /// Steps become ids under Tutorial, so step 3 is reported as completing Tutorial with id Step3.
    /// </summary>
    public void TrackTutorialStep(int step)
    {
        var idName = "Step" + step;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Tutorial", idName);
    }

    public void TrackGamePlay(int stage, int vehicle, int count)
    {
        string name = "GamePlay:GameCount";
        GameAnalytics.NewDesignEvent(name, count);
    }

    public void TrackGameOver(int stage, int vehicle, float score)
    {
        // The score is split by stage and vehicle: stage 2 and vehicle 5 give
        // GamePlay:Stage_2:Vehicle_5:Score, with the score as the value.
        string name = "GamePlay:Stage_" + stage + ":Vehicle_" + vehicle + ":Score";
        GameAnalytics.NewDesignEvent(name, score);
    }
    public void TrackFirstGameOver(int stage, int vehicle, float score)
    {
        string name = "GamePlay:FirstScore";
        GameAnalytics.NewDesignEvent(name, score);
    }
    public void TrackRevive(int gem)
    {
        string name = "GamePlay:Revive";
        GameAnalytics.NewDesignEvent(name, gem);
    }
    public void TrackBossVisible(int stage, int vehicle, int gamePlayed)
    {
        // The value is the number of games played, so the event records how many games it took to
        // reach the boss on that stage.
        string name = "GamePlay:BossVisible:Stage_" + stage;
        GameAnalytics.NewDesignEvent(name, gamePlayed);
    }

    public void TrackStageClear(int stage, int vehicle, int gamePlayed)
    {
        string name = "GamePlay:ClearStage:Stage_" + stage;
        GameAnalytics.NewDesignEvent(name, gamePlayed);
    }
    #endregion
    #region Shop
    /// <summary>
    /// The level is part of the id rather than the value: vehicle 1, weapon Laser and level 4 give
    /// Upgrade:Vehicle_1:Laser:4 with no value.
    /// </summary>
    public void TrackUpgradeWeapon(int vehicle, string weaponName, int level)
    {
        string name = "Upgrade:Vehicle_" + vehicle + ":" + weaponName + ":" + level;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackUnlockColor(int vehicle, string weaponName, string color)
    {
        string name = "Unlock:Vehicle_" + vehicle + ":" + color;
        GameAnalytics.NewDesignEvent(name);
    }

    /// <summary>
    /// The button text becomes the last segment of the id, so any colon in it adds another level to
    /// the event hierarchy.
    /// </summary>
    public void TrackClickButton(string button)
    {
        string name = "Events:Buttons:" + button;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackRateUs(string button)
    {
        string name = "Events:RateUs:" + button;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackUpdateGame(string button)
    {
        string name = "Events:UpdateGame:" + button;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackVideoReward(string button)
    {
        string name = "Events:VideoReward:" + button;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackWatchVideoAds(string location)
    {
        string name = "Events:WatchVideoAds:" + location;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackNoEnergy(int gamePlayed)
    {
        string name = "Events:NoEnergy";
        GameAnalytics.NewDesignEvent(name, gamePlayed);
    }

    /// <summary>
    /// Sent when a purchase starts, with the same pack name that TrackBuyIAPSuccess uses when it
    /// completes, so the two counts can be compared.
    /// </summary>
    public void TrackBuyIAP(string pack)
    {
        string name = "Events:BuyIAP:" + pack;
        GameAnalytics.NewDesignEvent(name);
    }
    public void TrackBuyIAPSuccess(string pack)
    {
        string name = "Events:BuyIAPSuccess:" + pack;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackBuyCoin(string pack)
    {
        string name = "Events:BuyCoin:" + pack;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackBuyEnergy(string pack)
    {
        string name = "Events:BuyEnergy:" + pack;
        GameAnalytics.NewDesignEvent(name);
    }

    public void TrackClaimMission(string mission)
    {
        string name = "Events:ClaimMission:" + mission;
        GameAnalytics.NewDesignEvent(name);
    }
    #endregion
}
