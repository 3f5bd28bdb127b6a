using System;
using UnityEngine;

/// <summary>
/// A daily mission in slot idElement 0 to 2, or the job in slot 3. Per slot, CompleDaily_ holds 1
/// while its mission is completed and not yet claimed, and ClaimDaily_ holds 1 once a daily
/// mission is claimed (the job is never marked: claiming it moves on to the next job).
/// </summary>
[Serializable]
public class DailyMission
{
    public int id;
    public string name;
    public string description;
    /// <summary>
    /// Hours the slot keeps this mission.
    /// </summary>
    public int time;
    public int coin;
    public int diamond;
    /// <summary>
    /// Energy reward.
    /// </summary>
    public int key;
    public Sprite avatar;
    public ConditionDaily condition;
    public bool completed;
    /// <summary>
    /// Its time ran out while it waited, completed, for its claim.
    /// </summary>
    public bool finished;
    public int idElement;

    public DailyMission()
    {
    }

    /// <summary>
    /// A fresh copy of a listed mission for a slot: not completed, not finished.
    /// </summary>
    public DailyMission(DailyMission mission, int idElement)
    {
        id = mission.id;
        name = mission.name;
        description = mission.description;
        time = mission.time;
        coin = mission.coin;
        diamond = mission.diamond;
        key = mission.key;
        avatar = mission.avatar;
        condition = new ConditionDaily(mission.condition);
        this.idElement = idElement;
    }

    /// <summary>
    /// The property's progress towards the condition's value, 0 to 1.
    /// </summary>
    public float CurrentPercent
    {
        get
        {
            if (completed)
            {
                return 1f;
            }
            return Mathf.Clamp01((float)condition.GetProperty().GetValue() / condition.majorActivationValue);
        }
    }

    /// <summary>
    /// Marks the mission completed, once, when its condition is met and it is not claimed.
    /// </summary>
    public void CheckComplete()
    {
        if (completed || IsClaim() || !condition.IsMet())
        {
            return;
        }
        // A job met again after a renewal starts its wait afresh.
        finished = false;
        SetComplete(true);
        DailyMissionManager.Instance.CompletedMission(this);
    }

    public void SetComplete(bool value)
    {
        completed = value;
        PlayerPrefs.SetInt(DailyMissionManager.KEY_PREFIX_COMPLETE_DAILY + idElement, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Time is up: a claimed or never completed mission gives its slot a new one at once; a
    /// completed one waits for its claim, after which the claimer renews the slot.
    /// </summary>
    public void SetFinish(bool value)
    {
        if (value && (IsClaim() || !completed))
        {
            DailyMissionManager.Instance.RandomMission(idElement);
            return;
        }
        finished = value;
    }

    /// <summary>
    /// A claimed daily mission keeps its slot until its time is up. Claiming the job moves the
    /// "Job" count on to the next job, which starts from zero; claiming the last one finishes the
    /// list, and the claimer renews the job.
    /// </summary>
    public void SetClaim()
    {
        SetComplete(false);
        if (idElement == 3)
        {
            DailyMissionManager manager = DailyMissionManager.Instance;
            if (manager.CurrentJobID >= manager.listJob.Count)
            {
                finished = true;
                return;
            }
            PlayerPrefs.SetInt(DailyMissionManager.KEY_JOB_MISSION, manager.CurrentJobID + 1);
            PlayerPrefs.Save();

            DailyMission job = manager.CurrentJob;
            job.completed = false;
            job.condition.Reset();
            return;
        }
        PlayerPrefs.SetInt(DailyMissionManager.KEY_PREFIX_CLAIM_DAILY + idElement, 1);
        PlayerPrefs.Save();
    }

    public bool IsClaim()
    {
        return PlayerPrefs.GetInt(DailyMissionManager.KEY_PREFIX_CLAIM_DAILY + idElement) == 1;
    }
}
