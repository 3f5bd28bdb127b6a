/*
 * Refills the player's energy over real time, one unit per interval, up to MAX_ENERGY, using
 * timestamps saved in PlayerPrefs. KEY_TIME_NEXT holds when the next unit is due, KEY_TIME_REAL
 * the last moment the game was seen running, and KEY_TIME_SPEEDUP when an active speedup ends. On
 * start or resume, time spent away is turned into energy; while running, a once-a-second tick
 * counts down to the next unit and refreshes the top bar text. On pause or quit, a local
 * notification is scheduled for when energy would be full.
 */
using Assets.SimpleAndroidNotifications;
using DemoObserver;
using System;
using UnityEngine;

public class EnergyManager : Singleton<EnergyManager> {

    public const string KEY_TIME_NEXT = "key_time_next";
    public const string KEY_TIME_REAL = "key_time_real";
    public const string KEY_TIME_SPEEDUP = "key_time_speedup";

    [Header("Push notification message")]
    public string notificationTitle;
    public string notificationMessage;

    public int DebugNumLife = 0;
    
    /// <summary>
    /// Countdown text shown in the top bar, formatted as minutes and seconds.
    /// </summary>
    public string valueTimeLeft = String.Empty;
    public bool isActionText = false;
    public bool isTest = false;

    float m_TimeCurrent = 0;
    /// <summary>
    /// The per-frame tick only does work once every m_TimeMax seconds of unscaled time, so pausing
    /// with timeScale 0 does not stop the countdown.
    /// </summary>
    float m_TimeMax = 1;
    double m_SubMinutes = 0;

    void Start()
    {
        CheckKeyOnStart();
    }

    /// <summary>
    /// Runs on Start and again whenever the app returns from pause, so energy earned while away is
    /// granted each time.
    /// </summary>
    void CheckKeyOnStart()
    {
       
        // A missing speedup key is filled with the current time, which counts as an
        // already-expired speedup, so later parses of the key have a value to read.
        if(!PlayerPrefs.HasKey(KEY_TIME_SPEEDUP))
        {
            SaveDataTime(KEY_TIME_SPEEDUP, System.DateTime.Now);
        }
        if (!PlayerPrefs.HasKey(KEY_TIME_NEXT))
        {
            ResetKeyTimeLife();
        }
        else if(Profile.Instance.Energy < GameConfig.MAX_ENERGY)
        {
            TimeSpan timeSpan = GetNumberKeyOnStartGame();

            // Minutes away divided by minutes per energy; 47 minutes at 15 per energy gives 3, or 6
            // while a speedup halves it.
            int numLife = (int)(timeSpan.TotalMinutes / TimePerEnergy());

            if (isTest)
            {
                // In test mode each minute away counts as one energy, matching the one-minute
                // timer that ResetKeyTimeLife sets in test mode.
                numLife = (int)GetNumberKeyOnStartGame().TotalMinutes;
            }           
          
            if (numLife > 0)
            {
                // Caps the grant at the missing amount: with energy at 3 and 5 units earned away,
                // only 2 are added to reach MAX_ENERGY of 5.
                int subNum = GameConfig.MAX_ENERGY - Profile.Instance.Energy;

                if (numLife > subNum)
                {
                    numLife = subNum;
                }

                Profile.Instance.Energy += numLife;

                ResetKeyTimeLife();
           }
        }
    }
    
    void Update () {
        m_TimeCurrent += Time.unscaledDeltaTime;
        if(m_TimeCurrent >= m_TimeMax)
        {
            m_TimeCurrent = 0;
            TimeLifeUpdate();
        }
    }

    /// <summary>
    /// Posts a top bar update each tick in both branches; at full energy it stops there, so no
    /// countdown runs.
    /// </summary>
    private void TimeLifeUpdate()
    {
        int numLife = Profile.Instance.Energy;
        DebugNumLife = numLife;
        if (numLife < GameConfig.MAX_ENERGY)
        {           
            isActionText = true;
            this.PostEvent(EventID.OnTopBarUpdate);
        }
        else
        {
            isActionText = false;          
            this.PostEvent(EventID.OnTopBarUpdate);
            return;
        }

        TimeSpan distanceTime = GetDistanceTime();
        m_SubMinutes = distanceTime.TotalMinutes;
        
        if (HasSpeedupEnergy() && distanceTime.TotalMinutes > 0)
        {           
            // With a speedup active, an energy takes half the time, so the countdown set for the
            // full time is done once half of it is left.
            m_SubMinutes = distanceTime.TotalMinutes - TimePerEnergy();              
        }
        // A countdown past zero grants one energy and restarts the timer for the next unit.
        if (m_SubMinutes < 0)
        {
            Debug.Log("add key");
            Profile.Instance.Energy += 1;
            ResetKeyTimeLife();          
        }
        if(distanceTime.TotalHours <= 0)
            valueTimeLeft = string.Format("{0:D2}m {1:D2}s", 0, 0);
        else
            valueTimeLeft = string.Format("{0:D2}m {1:D2}s", (int)m_SubMinutes, distanceTime.Seconds);
        // Stamps the time on every tick so CheckKeyOnStart can measure how long the game was away.
        SaveDataTime(KEY_TIME_REAL, DateTime.Now);
    }


    TimeSpan GetDistanceTime()
    {
        // Timestamps are written with DateTime.ToString and read with DateTime.Parse, both using
        // the current culture.
        DateTime timeLife = DateTime.Parse(PlayerPrefs.GetString(KEY_TIME_NEXT));
        TimeSpan timeSpan = timeLife.Subtract(DateTime.Now);
        return timeSpan;
    }

    TimeSpan GetNumberKeyOnStartGame()
    {
        DateTime lastTime = DateTime.Parse(PlayerPrefs.GetString(KEY_TIME_REAL));

        TimeSpan timeSpan = DateTime.Now.Subtract(lastTime);
        return timeSpan;
    }

    /// <summary>
    /// The next-due time always uses the full remote interval; a speedup is applied by
    /// TimeLifeUpdate reading the countdown early, not by a shorter deadline here.
    /// </summary>
    void ResetKeyTimeLife()
    {
        int minute = FBRemoteConfigs.Instance.TimePerEnergy;
        DateTime dateTimeNext = System.DateTime.Now.AddMinutes(minute);
        if (isTest)
        {
            dateTimeNext = System.DateTime.Now.AddMinutes(1);
        }
        SaveDataTime(KEY_TIME_NEXT, dateTimeNext);
        SaveDataTime(KEY_TIME_REAL, DateTime.Now);
    }

    public void ActionSubtractKey()
    {
        if (Profile.Instance.Energy == 4)
        {            
            ResetKeyTimeLife();
        }
    }

    [ContextMenu("Speedup 50%")]
    public void SpeedUp()
    {
        Debug.Log("Speedup 50%");
        SpeedupEnergy(0.5f);
    }

    [ContextMenu("Clear speedup")]
    public void ClearSpeedup()
    {
        Debug.Log("ClearSpeedup");
        SaveDataTime(KEY_TIME_SPEEDUP, System.DateTime.Now);
        PlayerPrefs.Save();
    }

    [ContextMenu("Reset enery")]
    public void ResetEnergy()
    {
        Debug.Log("ResetEnergy");
        PlayerPrefs.SetInt("Energy", 0);
        PlayerPrefs.Save();
    }

    public bool HasSpeedupEnergy()
    {
        // The speedup key stores an end time, so a speedup is active only while that time is still
        // ahead of now.
        return DateTime.Parse(PlayerPrefs.GetString(KEY_TIME_SPEEDUP)).Subtract(DateTime.Now).Ticks > 0;
    }

    public float TimePerEnergy()
    {
        float time = FBRemoteConfigs.Instance.TimePerEnergy;
        if (HasSpeedupEnergy())
        {
            time /= 2;
        }
        return time;
    }

    public void SpeedupEnergy(float factor)
    {
        // Sets the speedup to end TIME_SPEEDUP_ENERGY hours from now, 4 with the shown config, and
        // saves at once.
        DateTime d = DateTime.Now.AddHours(GameConfig.TIME_SPEEDUP_ENERGY);
        SaveDataTime(KEY_TIME_SPEEDUP, d);
        PlayerPrefs.Save();
    }


   
    public void SaveDataTime(string key, System.DateTime timeCurrent)
    {
        PlayerPrefs.SetString(key, timeCurrent.ToString());
    }

    public DateTime GetDataTime(string key)
    {
        return DateTime.Parse(PlayerPrefs.GetString(key));
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            ScheduleNotification();
        }
        else
        {
            CheckKeyOnStart();
        }
    }

    void OnApplicationQuit()
    {
        ScheduleNotification();
    }

    private void ScheduleNotification()
    {
        if (Profile.Instance.Energy < GameConfig.MAX_ENERGY)
        {
            // Delay is missing energy times minutes per energy in seconds: at energy 2 with 15
            // minutes per unit, 3 * 60 * 15 = 2700 seconds.
            float numSecond = (GameConfig.MAX_ENERGY - Profile.Instance.Energy) * 60 * TimePerEnergy();
            Debug.Log("ScheduleNotification "+ (int)numSecond);
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(numSecond), notificationMessage, notificationTitle, new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
        }
    }
}
