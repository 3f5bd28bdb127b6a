/*
 * Checks the energy system in the running game: Play spends energy, energy refills from saved
 * times and while the app is away, a reminder is sent on pause, and the speed-up halves the refill
 * time. Tests set Profile.Energy or write the saved times straight into PlayerPrefs, then Wait so
 * the game reads them. Results are read from Profile, PlayerPrefs, the shown text and the last
 * notification sent.
 */
using System;
using Assets.SimpleAndroidNotifications;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class EnergyTests : GameTest
{
    private static void SaveTime(string key, DateTime time)
    {
        // Writes the time with DateTime.ToString in the current culture, and the tests read it
        // back with DateTime.Parse in that same culture.
        PlayerPrefs.SetString(key, time.ToString());
        PlayerPrefs.Save();
    }

    [Fact]
    public void PlaySpendsOneEnergyWhichComesBackWhenItsCountdownEnds()
    {
        Profile.Energy = 5;
        Tap("Play");
        Assert.Equal(4, Profile.Energy);
        DateTime next = DateTime.Parse(PlayerPrefs.GetString(EnergyManager.KEY_TIME_NEXT));
        Assert.InRange((next - DateTime.Now).TotalMinutes, 14.9, 15.1);
        Wait(3);
        Assert.NotNull(Find<GameManager>());

        Engine.SendApplicationPause(true);
        // At 4 of 5 energy one energy is missing, so the reminder on pause waits 15 × 60 = 900
        // seconds.
        Assert.Equal(15 * 60, NotificationManager.Sent[^1].delay.TotalSeconds, 0);

        // Setting the next-refill time one second in the past makes that refill due at the next
        // check.
        SaveTime(EnergyManager.KEY_TIME_NEXT, DateTime.Now.AddSeconds(-1));
        Wait(2.1f);
        Assert.Equal(5, Profile.Energy);
        Assert.Contains("TopBar/txtEnergy: 5/5", Show());
    }

    [Fact]
    public void PlayWithNoEnergyOffersMoreEnergyInsteadOfARun()
    {
        Profile.Energy = 0;
        Tap("Play");
        Wait(3);
        string shown = Show();
        Assert.Null(Find<GameManager>());
        Assert.Contains("Notification/txtDescription: Not enough energy!", shown);
        Assert.Contains("design Events:NoEnergy 0", GameAnalytics.Events);

        Tap("Notification/OK");
        Wait(0.5f);
        Assert.Contains("screen Managers/PopupManager/BuyEnergy", Show());
    }

    /// <summary>
    /// With 1 energy and 47 minutes away there are 47 / 15 = 3 whole refills, so 4. With 3 energy
    /// and 300 minutes there are 20, capped at 5. Ten minutes gives no refill.
    /// </summary>
    [Theory]
    [InlineData(2, 10, 2)]
    [InlineData(1, 47, 4)]
    [InlineData(3, 300, 5)]
    public void TimeAwayGivesOneEnergyPerFifteenMinutesUpToFive(int energy, int minutesAway, int expected)
    {
        Profile.Energy = energy;
        SaveTime(EnergyManager.KEY_TIME_REAL, DateTime.Now.AddMinutes(-minutesAway));

        Restart();

        Assert.Equal(expected, Profile.Energy);
    }

    [Fact]
    public void SpeedUpHalvesTheTimePerEnergyTheRefillAndTheFullEnergyNotice()
    {
        EnergyManager energy = EnergyManager.Instance;
        Profile.Energy = 3;
        SaveTime(EnergyManager.KEY_TIME_NEXT, DateTime.Now.AddMinutes(10));
        Wait(2.1f);
        Assert.Contains("TopBar/txtEnergyCount: 09m", Show());
        Assert.Equal(15f, energy.TimePerEnergy());

        energy.SpeedUp();
        Wait(2);
        Assert.Contains("TopBar/txtEnergyCount: 02m", Show());
        Assert.Equal(7.5f, energy.TimePerEnergy());
        SaveTime(EnergyManager.KEY_TIME_NEXT, DateTime.Now.AddMinutes(7));
        Wait(1.1f);
        Assert.Equal(4, Profile.Energy);
        Profile.Energy = 3;
        Engine.SendApplicationPause(true);
        // At 3 of 5 energy two are missing, at 7.5 minutes each: 2 × 60 × 7.5 = 900 seconds.
        Assert.Equal(2 * 60 * 7.5, NotificationManager.Sent[^1].delay.TotalSeconds, 0);

        energy.ClearSpeedup();
        Assert.Equal(15f, energy.TimePerEnergy());
    }
}
