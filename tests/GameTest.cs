using System;
using System.Globalization;
using System.IO;
using Assets.SimpleAndroidNotifications;
using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, on a PlayerPrefs file of its own and a seeded
/// Random; Restart starts again on the same file.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", m_Prefs);
        FB.LogOut();
        FacebookManager.onLoginSuccess = null;
        DailyMissionManager.onCompleteDailyMission = null;
        DataManager.rewardsShowCount = 0;
        Start();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(m_Prefs);
    }

    /// <summary>
    /// A fresh engine on the saved file: the splash scene, then six seconds to the main menu.
    /// </summary>
    protected void Start(float seconds = 6)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        GameAnalytics.Events.Clear();
        FBAnalytics.Events.Clear();
        FirebaseManager.Scores.Clear();
        NotificationManager.Sent.Clear();
        FB.Requests.Clear();
        Scenes.Register();
        Engine.LoadScene("Scenes/Splash");
        Wait(seconds);
    }

    /// <summary>
    /// The app is killed and started again: only what the game saved is kept.
    /// </summary>
    protected void Restart()
    {
        Start();
    }

    /// <summary>
    /// Play from the main menu, then the in-game mission panel's tap to play.
    /// </summary>
    protected static void StartRun()
    {
        Tap("Play");
        Wait(3);
        Tap("TapToPlay");
    }

    protected static void Wait(float seconds)
    {
        Commands.Run("wait " + seconds.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Clicks the active button of that name, which must be there.
    /// </summary>
    protected static void Tap(string name)
    {
        Assert.True(Commands.Tap(name), "no active button " + name);
    }

    protected static string Show()
    {
        return Commands.Show();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static Profile Profile
    {
        get { return Profile.Instance; }
    }

    protected static DailyMissionManager Missions
    {
        get { return DailyMissionManager.Instance; }
    }
}
