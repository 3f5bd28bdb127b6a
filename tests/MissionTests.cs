/*
 * Checks the daily missions and the longer job, both through play and through direct calls on
 * DailyMissionManager. Tests driven by play start runs, end them with Crash and claim rewards on
 * the missions screen. Other tests write saved keys such as TimeDaily_n, CompleDaily_n, Job and
 * TimeJob, then Restart so the manager loads them at start. Tick, SmartIncrease and SetValue are
 * called directly where a test needs exact counts.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    private static void Crash()
    {
        // Enough damage to bring up the revive offer. Skipping it leads to the end screen, which
        // offers Replay and Home.
        Player.Instance.OnReceiveDamage(1000, "Rocket");
        Wait(1.5f);
        Tap("Revive/Skip");
        Wait(3);
    }

    [Fact]
    public void TutorialMissionsProgressInRunsShowTheirBannerAndAreClaimedWithTheJob()
    {
        Tap("Missions");
        Wait(1);
        string shown = Show();
        Assert.Contains("DailyMission/Mission0/name: Play a game", shown);
        Assert.Contains("DailyMission/Mission1/name: Pass 3 obstacles in one race", shown);
        Assert.Contains("DailyMission/Mission2/name: Collect 10 coins", shown);
        // The job line reads step/total, then the job's name.
        Assert.Contains("DailyMission/Job/name: 1/10 : Play 2 games", shown);
        Tap("DailyMission/OK");

        StartRun();
        Crash();
        Tap("Replay");
        Wait(3);
        Tap("TapToPlay");
        Wait(1.5f);
        Assert.Contains("MissionCompleted/txtMissionName: Play a game", Show());
        Crash();
        Tap("Home");
        Wait(3);

        Assert.True(Missions.HasMissionCompleted());
        int coins = Profile.Coin;
        Tap("Missions");
        Wait(1);
        Tap("Mission0/Claim");
        Tap("Job/Claim");
        Wait(1.5f);
        // Claiming pays 50 for the mission and 200 for the job, on top of the coins earned during
        // the runs.
        Assert.Equal(coins + 50 + 200, Profile.Coin);
        Assert.Contains("design Events:ClaimMission:Play a game", GameAnalytics.Events);
        shown = Show();
        Assert.Contains("DailyMission/Mission0/name: Mission available in...", shown);
        Assert.Contains("DailyMission/Job/name: 2/10 : Pass 20 obstacles", shown);
        Assert.False(Missions.HasMissionCompleted());
    }

    [Fact]
    public void MissionCompletesOnceAndIsClaimedOnce()
    {
        int completions = 0;
        // Counts the completion callbacks so the test can check that two Ticks complete the
        // mission only once.
        DailyMissionManager.onCompleteDailyMission = mission => completions++;
        DailyMission first = Missions.listCurrentMission[0];
        Missions.SmartIncrease(PropertyDailyType.GameCount);
        Missions.Tick();
        Missions.Tick();
        Assert.True(first.completed);
        Assert.Equal(1, completions);

        Tap("Missions");
        Wait(1);
        Tap("Mission0/Claim");
        Assert.True(first.IsClaim());
        // After the claim the Claim button is inactive, and a later Tick raises no second
        // completion.
        Assert.False(Commands.Tap("Mission0/Claim"));
        Missions.Tick();
        Assert.Equal(1, completions);
        Assert.False(Missions.HasMissionCompleted());

        Restart();
        // After Restart, slot 0 still holds mission 17, marked as claimed and not completed.
        Assert.Equal(17, Missions.listCurrentMission[0].id);
        Assert.True(Missions.listCurrentMission[0].IsClaim());
        Assert.False(Missions.listCurrentMission[0].completed);
    }

    [Fact]
    public void ExpiredSlotGetsANewMissionUnlessItWaitsCompletedForItsClaim()
    {
        // Both slots' deadlines are an hour in the past, and slot 1 is also saved as completed.
        PlayerPrefs.SetString("TimeDaily_0", DateTime.Now.AddHours(-1).ToString());
        PlayerPrefs.SetString("TimeDaily_1", DateTime.Now.AddHours(-1).ToString());
        PlayerPrefs.SetInt("CompleDaily_1", 1);
        PlayerPrefs.Save();

        Restart();
        DailyMission[] slots = Missions.listCurrentMission;
        // Slot 0 gets a new mission with an id from 1 to 16 and a deadline about a day ahead. Slot
        // 1 keeps mission 18 until it is claimed. Slot 2 was not expired, so it keeps 19.
        Assert.InRange(slots[0].id, 1, 16);
        Assert.True(DateTime.Parse(PlayerPrefs.GetString("TimeDaily_0")) > DateTime.Now.AddHours(23));
        Assert.Equal(18, slots[1].id);
        Assert.True(slots[1].finished);
        Assert.Equal(19, slots[2].id);

        Tap("Missions");
        Wait(1);
        Tap("Mission1/Claim");
        int renewed = Missions.listCurrentMission[1].id;
        Assert.InRange(renewed, 1, 16);
        // Slot 1's renewed mission must differ from the mission slot 0 now holds.
        Assert.NotEqual(slots[0].id, renewed);
        Assert.False(Missions.listCurrentMission[1].IsClaim());
    }

    /// <summary>
    /// Job 1, met by two games, moves on to job 2. Job 10, met by ten power-ups, starts the list
    /// again at job 1.
    /// </summary>
    [Theory]
    [InlineData(1, PropertyDailyType.GameCount, 2, "2/10 : Pass 20 obstacles")]
    [InlineData(10, PropertyDailyType.CollectPowerUp, 10, "1/10 : Play 2 games")]
    public void ClaimedJobMovesOnToTheNextAndTheLastRenewsTheList(int job, PropertyDailyType property, int value, string next)
    {
        PlayerPrefs.SetInt("Job", job);
        Missions.SetValue(property, value);
        Tap("Missions");
        Wait(1);
        Tap("Job/Claim");
        Assert.Contains("DailyMission/Job/name: " + next, Show());
        Assert.False(Commands.Tap("Job/Claim"));
    }

    [Fact]
    public void JobWhoseDeadlineHasPassedIsRenewedAtStart()
    {
        // Job 4 with a deadline an hour gone: at start the job returns to 1 with a new deadline
        // three days ahead.
        PlayerPrefs.SetInt("Job", 4);
        PlayerPrefs.SetString("TimeJob", DateTime.Now.AddHours(-1).ToString());
        PlayerPrefs.Save();

        Restart();
        Assert.Equal(1, Missions.CurrentJobID);
        TimeSpan left = DateTime.Parse(PlayerPrefs.GetString("TimeJob")) - DateTime.Now;
        Assert.InRange(left.TotalDays, 2.99, 3.01);
    }

    [Fact]
    public void PropertyValuesNeverGoDownAndOnlyCountWhenAMissionUsesThem()
    {
        PropertyDaily total = Missions.GetProperty(PropertyDailyType.CollectCoin);
        PropertyDaily race = Missions.GetProperty(PropertyDailyType.CollectCoinOneRace);
        Missions.SetValue(PropertyDailyType.CollectCoin, 8);
        // SetValue ignores a lower value, so 3 after 8 leaves 8 in both the live and the saved
        // value.
        Missions.SetValue(PropertyDailyType.CollectCoin, 3);
        Missions.SetValue(PropertyDailyType.CollectCoinOneRace, 6);
        Assert.Equal(8, total.GetValue());
        Assert.Equal(8, total.GetSaveValue());

        Missions.SmartIncrease(PropertyDailyType.CollectCoin);
        // CollectCoin goes from 8 to 9, while KillEnemy stays 0 because no current mission uses
        // it.
        Missions.SmartIncrease(PropertyDailyType.KillEnemy);
        Assert.Equal(9, total.GetValue());
        Assert.Equal(0, Missions.GetProperty(PropertyDailyType.KillEnemy).GetValue());

        // ReloadData keeps the running total of 9, but the one-race value comes back as 0.
        Missions.ReloadData();
        Assert.Equal(9, total.GetValue());
        Assert.Equal(0, race.GetValue());
    }
}
