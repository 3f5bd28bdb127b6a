/*
 * Fills the in-game mission rows on every enable. Slot 0 shows the current job with the saved
 * TimeJob date, and the later slots show the current daily missions with their TimeDaily_ dates.
 */
using RenveVo.StateMachine;
using System;
using UIExtention;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyMissionInGame : BaseUI
{
    public UIMissionElement[] dailyMissdailyMissionElements;
    public GameObject txtTapToPlay;

    protected override void OnEnable()
    {
        base.OnEnable();

        Init();
    }

    public void Init()
    {
        DailyMission[] arrDailyMission = DailyMissionManager.Instance.listCurrentMission;
        DailyMission mJob = DailyMissionManager.Instance.CurrentJob;

        DateTime[] arrDate = new DateTime[3];
        // Only three TimeDaily_ dates are read, so the manager's list must hold at most three
        // missions.
        arrDate[0] = DateTime.Parse(PlayerPrefs.GetString("TimeDaily_" + 0));
        arrDate[1] = DateTime.Parse(PlayerPrefs.GetString("TimeDaily_" + 1));
        arrDate[2] = DateTime.Parse(PlayerPrefs.GetString("TimeDaily_" + 2));

        for (int i = 0; i < arrDailyMission.Length; i++)
        {
            // The index is offset by one because slot 0 is reserved for the job, so the element
            // array needs one more entry than there are daily missions.
            dailyMissdailyMissionElements[i+1].InitMission(arrDailyMission[i], arrDate[i]);
        }

        DateTime jobTime = DateTime.Parse(PlayerPrefs.GetString("TimeJob"));
        dailyMissdailyMissionElements[0].InitMission(mJob, jobTime);
    }

    public void TapToPlay()
    {
        Debug.Log("TapToPlay");
    }
}
