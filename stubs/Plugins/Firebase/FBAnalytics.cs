// A plain stand-in of the project's wrapper of an online analytics service.
using System;
using System.Collections.Generic;

/// <summary>Records each tracked event with its values, e.g. "GameOver 1200".</summary>
public class FBAnalytics : Singleton<FBAnalytics>
{
    public static readonly List<string> Events = new List<string>();

    public void TrackScreen(string screenName, string screenClass)
    {
        Track("Screen", screenName, screenClass);
    }

    public void TrackUnlockColor(int vehicle, string color, int dayFromInstall)
    {
        Track("UnlockColor", vehicle, color, dayFromInstall);
    }

    public void TrackUpgradeWeapon(int vehicle, string weapon, int level)
    {
        Track("UpgradeWeapon", vehicle, weapon, level);
    }

    public void TrackUpgradePowerup(string powerup, int level)
    {
        Track("UpgradePowerup", powerup, level);
    }

    public void TrackExpEarned(int exp)
    {
        Track("ExpEarned", exp);
    }

    public void TrackCurrencyCollect(string currency, int amount)
    {
        Track("CurrencyCollect", currency, amount);
    }

    public void TrackFirstGameOver(int score)
    {
        Track("FirstGameOver", score);
    }

    public void TrackGameOver(int score)
    {
        Track("GameOver", score);
    }

    public void TrackClaimMission(string mission)
    {
        Track("ClaimMission", mission);
    }

    private void Track(string name, params object[] values)
    {
        string e = name + " " + string.Join(" ", values);
        Events.Add(e);
        Console.WriteLine("[FBAnalytics] " + e);
    }
}
