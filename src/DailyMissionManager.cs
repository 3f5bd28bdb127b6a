using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Owns the three daily mission slots (indices 0 to 2) and the job (slot index 3), keeping their
/// ids, deadlines and claim flags in PlayerPrefs.
/// </summary>
public class DailyMissionManager : Singleton<DailyMissionManager>
{
    public const string KEY_PREFIX_PROPERTY = "property_";
    public const string KEY_PREFIX_CONDITION = "condition_";
    public const string ACTIVE_IF_GREATER_THAN = ">";
    public const string ACTIVE_IF_LESS_THAN = "<";
    public const string ACTIVE_IF_EQUALS_TO = "==";
    public const string ACTIVE_IF_GREATER_THAN_EQUALS = ">=";

    public const string KEY_JOB_MISSION = "Job";
    public const string KEY_TIME_JOB = "TimeJob";
    public const string KEY_CLAIM_JOB = "ClaimJob";

    public const string KEY_PREFIX_DAILY_MISSION = "DailyMission_";
    public const string KEY_PREFIX_TIME_DAILY = "TimeDaily_";
    public const string KEY_PREFIX_COMPLETE_DAILY = "CompleDaily_";
    public const string KEY_PREFIX_CLAIM_DAILY = "ClaimDaily_";

    [Header("Settings")]
    public Sprite jobAvatar;

    [Header("Database missions")]
    public List<PropertyDaily> listProps;

    public List<DailyMission> listDailyMission;
    public List<DailyMission> listJob;

    [Space(2f)]
    public List<int> listIDMission;
    public DailyMission[] listCurrentMission;     //Current mission

    public DailyMission currentJob;              //current job missions

    public bool hasMissionUnlock;

    //the complete mission that defined when player finish it 
    public DailyMission completedMission;

    //this will set daily mission to no ready
    public delegate void OnDailyMissionComplete(DailyMission condition);
    public static OnDailyMissionComplete onCompleteDailyMission;

    //date time
    private DateTime dateTimeMission;

    [Space(2f)]
    [Header("Tutorial missions")]
    public int tutorialMissionStartId = 17;       //id of the first tutorial mission, the next ones follow the daily mission order
    public bool checkMission = true;              //this flag is used to check should we update/ change current missions

    /// <summary>
    /// Stored as a 1-based id; 0 before the first launch has set it.
    /// </summary>
    public int CurrentJobID {
        get{
            return PlayerPrefs.GetInt(KEY_JOB_MISSION);
        }
    }

    /// <summary>
    /// Subtracts one because job ids are 1-based, so id 1 reads listJob[0].
    /// </summary>
    public DailyMission CurrentJob {
        get {
            return listJob[CurrentJobID - 1];
        }
    }

    /// <summary>
    /// Saved property values are loaded before missions are rebuilt, so the first Tick checks
    /// completion against the stored progress.
    /// </summary>
    private void Start() {
        LoadProps();
        Init();
        Tick();
    }

    public void Tick() {
        foreach (DailyMission mission in listCurrentMission) {
            mission.CheckComplete();
        }
        CheckJobComplete();
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init() {
        RandomMission();
    }

    /// <summary>
    /// Reloads the data.
    /// </summary>
    public void ReloadData() {
        Debug.Log("ReloadData");
        LoadProps();
    }

    /// <summary>
    /// Loads the props.
    /// </summary>
    public void LoadProps() {
        for (int i = 0; i < listProps.Count; i++) {
            listProps[i].LoadValue();
        }
    }

    /// <summary>
    /// Randoms the ID mission.
    /// </summary>
    /// <returns>The ID mission.</returns>
    public int RandomIDMission() {
        // Draws without replacement: the chosen id leaves the pool, so repeated calls in one
        // session never hand out the same mission twice.
        int _rMission = UnityEngine.Random.Range(0, listIDMission.Count);
        _rMission = listIDMission[_rMission];
        listIDMission.Remove(_rMission);
        return _rMission;
    }

    /// <summary>
    /// This function will check time execute mission and if one has time over we will create random new daily mission
    /// </summary>
    public void RandomMission() {

        // A missing key reads as 0, which is only used when the slots already exist on disk.
        int _statusMission1 = PlayerPrefs.GetInt(KEY_PREFIX_DAILY_MISSION + "0");
        int _statusMission2 = PlayerPrefs.GetInt(KEY_PREFIX_DAILY_MISSION + "1");
        int _statusMission3 = PlayerPrefs.GetInt(KEY_PREFIX_DAILY_MISSION + "2");

        // The last three entries of listDailyMission never enter the random pool.
        for (int i = 0; i < (listDailyMission.Count - 3); i++) {
            int _id  = listDailyMission[i].id;

            // Ids of the three saved slots are left out so a reroll cannot duplicate a mission
            // already on screen.
            if (PlayerPrefs.HasKey(KEY_PREFIX_DAILY_MISSION + "0")) {
                if (_id != _statusMission1 && _id != _statusMission2 && _id != _statusMission3) {
                    listIDMission.Add(_id);
                }
            } else {
                listIDMission.Add(_id);
            }
        }

        // Must be allocated before CreateTutorialMissions or CheckCurrentMission fills the slots.
        listCurrentMission = new DailyMission[3];

        //this is the first mission to lauch game and init mission
        if (!PlayerPrefs.HasKey(KEY_PREFIX_DAILY_MISSION + "0")) {
            Debug.Log("Init mission when first launch game");
            // With no saved slot 0, the first launch gets the fixed tutorial missions and a job id
            // of 1 that expires three days from now.
            CreateTutorialMissions();

            //Job
            PlayerPrefs.SetInt(KEY_JOB_MISSION, 1);
            PlayerPrefs.SetString(KEY_TIME_JOB, DateTime.Now.AddDays(3).ToString());
        } else {
            Debug.Log("Load and check current missions");
            //check what the current mission is 
            for (int i = 0; i < 3; i++) {
                CheckCurrentMission(i);
            }
            CheckJob();
        }
        // Runs after the job key has been written on both paths, so CurrentJob has an id to index
        // with.
        currentJob = CurrentJob;
    }

    public bool HasMissionCompleted() {
        for (int i = 0; i < listCurrentMission.Length; i++) {
            if (listCurrentMission[i].completed && !listCurrentMission[i].IsClaim()) {
                return true;
            }
        }
        if (IsJobCompleted()) {
            return true;
        }
        return false;
    }

    //check job
    public void CheckJob() {
        DateTime _dayCurrent = System.DateTime.Now;
        // Parsed with the current culture, matching the ToString used when the time was saved.
        DateTime _dayJob = DateTime.Parse(PlayerPrefs.GetString(KEY_TIME_JOB));
        TimeSpan _timeSpanJob = _dayJob.Subtract(_dayCurrent);

        // True once the deadline is now or already past.
        if (_timeSpanJob.Ticks <= 0) {
            Debug.Log("Finish job");
            //we will create new job here
            CreateNewJob();
        }
    }

    //reset job 
    public void CreateNewJob() {
        PlayerPrefs.SetInt(KEY_JOB_MISSION, 1);
        PlayerPrefs.SetString(KEY_TIME_JOB, DateTime.Now.AddDays(3).ToString());
    }

    public void CheckCurrentMission(int indexElement) {

        DateTime _dayCurrent = System.DateTime.Now;
        DateTime _dayMission = DateTime.Parse(PlayerPrefs.GetString(KEY_PREFIX_TIME_DAILY + indexElement));
        int _idMission = PlayerPrefs.GetInt(KEY_PREFIX_DAILY_MISSION + indexElement);
        bool _isCompleted = PlayerPrefs.GetInt(KEY_PREFIX_COMPLETE_DAILY + indexElement) > 0;
        Debug.Log("CheckCurrentMission " + _idMission);

        // Mission ids are 1-based, so id 5 builds from listDailyMission[4].
        listCurrentMission[indexElement] = new DailyMission(listDailyMission[_idMission - 1], indexElement);
        listCurrentMission[indexElement].SetComplete(_isCompleted);


        // Compared field by field: a later date, a later hour on the same day, or the same hour
        // with the minute reached all mark the slot as expired.
        if (_dayCurrent.Date > _dayMission.Date) {
            //mission finish in date
            listCurrentMission[indexElement].SetFinish(true);
            Debug.Log("Mission finish in date");
        } else if (_dayCurrent.Date == _dayMission.Date && _dayCurrent.Hour > _dayMission.Hour) {
            //mission finish in hour
            listCurrentMission[indexElement].SetFinish(true);
            Debug.Log("Mission finish in hour current = " + _dayCurrent.Hour + ", mission hour = " + _dayMission.Hour);
        } else if (_dayCurrent.Date == _dayMission.Date && _dayCurrent.Hour == _dayMission.Hour && _dayCurrent.Minute >= _dayMission.Minute) {
            //mission finish in minute
            listCurrentMission[indexElement].SetFinish(true);
            Debug.Log("Mission finish in minute current time = " + _dayCurrent.ToString() + "Mission time = " + _dayMission.ToString());
        } else {
            //mission doesn't finish
            listCurrentMission[indexElement].SetFinish(false);
            Debug.Log("Mission doesn't finish");
        }
    }

    /// <summary>
    /// Creates the tutorial missions.
    /// We will start create three mission with complete follow the number in choosen tutorial mission
    /// </summary>
    private void CreateTutorialMissions() {
        // Tutorial slots use consecutive ids, e.g. a start id of 17 gives 17, 18 and 19.
        for (int i = 0; i < 3; i++) {
            int id = tutorialMissionStartId + i;
            listCurrentMission[i] = new DailyMission(listDailyMission[id - 1], i);
            
            // reset 
            listCurrentMission[i].condition.Reset();
            // The deadline is now plus the mission's time in hours, e.g. 24 gives the same clock
            // time tomorrow.
            dateTimeMission = DateTime.Now.AddHours(listCurrentMission[i].time);
            Debug.Log("Current date time of mission " + i + "Add hour value = " + listCurrentMission[i].time + " = " + dateTimeMission.ToString());
            //save data
            PlayerPrefs.SetInt(KEY_PREFIX_DAILY_MISSION + i, id);
            PlayerPrefs.SetString(KEY_PREFIX_TIME_DAILY + i, dateTimeMission.ToString());
            // A fresh slot starts unclaimed.
            PlayerPrefs.SetInt(KEY_PREFIX_CLAIM_DAILY + i, 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Randoms the mission.
    /// </summary>
    /// <param name="indexElement">Index element.</param>
    public void RandomMission(int indexElement) {
        // Index 3 is the job slot: it renews the job and refreshes its cached reference.
        if (indexElement == 3) {
            CreateNewJob();
            currentJob = CurrentJob;
            return;
        }
        //---random to load mission and save to play pref
        int _idMission = RandomIDMission();

        listCurrentMission[indexElement] = new DailyMission(listDailyMission[_idMission - 1], indexElement);

        // reset 
        listCurrentMission[indexElement].condition.Reset();
        dateTimeMission = DateTime.Now.AddHours(listCurrentMission[indexElement].time);

        Debug.Log("Current date time of mission " + indexElement + "Add hour value = " +
                    listCurrentMission[indexElement].time + " = " + dateTimeMission.ToString());

        //save data
        PlayerPrefs.SetInt(KEY_PREFIX_DAILY_MISSION + indexElement, _idMission);
        PlayerPrefs.SetString(KEY_PREFIX_TIME_DAILY + indexElement, dateTimeMission.ToString());
        PlayerPrefs.SetInt(KEY_PREFIX_CLAIM_DAILY + indexElement, 0);
        PlayerPrefs.Save();
    }

    public void ResetAllCondition() {
        for (int i = 0; i < 3; i++) {
            PlayerPrefs.SetInt(KEY_PREFIX_CONDITION + i, 0);
        }
    }

    /// <summary>
    /// Checks the job complete.
    /// Yellow square is job 
    /// </summary>
    public void CheckJobComplete() {
        currentJob = CurrentJob;
        // Tags the job with slot index 3 before its completion check.
        currentJob.idElement = 3;
        currentJob.CheckComplete();
    }

    /// <summary>
    /// Determines whether this instance is job completed.
    /// </summary>
    /// <returns><c>true</c> if this instance is job completed; otherwise, <c>false</c>.</returns>
    public bool IsJobCompleted() {
        int idCurrent = PlayerPrefs.GetInt(KEY_JOB_MISSION);
        return listJob[idCurrent - 1].completed;
    }

    /// <summary>
    /// Sets the complete condition.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void SetConditionCompleted(int id) {
        PlayerPrefs.SetInt(KEY_PREFIX_CONDITION + id, 1);
    }

    public PropertyDaily GetProperty(PropertyDailyType propType) {
        for (int i = 0; i < listProps.Count; i++) {
            if (listProps[i].type == propType) {
                return listProps[i];
            }
        }
        return null;
    }

    #region DAILY CHALLENGES RESOURCES
    /// <summary>
    /// Completeds the mission.
    /// </summary>
    /// <param name="mission">Mission.</param>
    public void CompletedMission(DailyMission mission) {
        Debug.Log("Completed Daily mission " + mission.name);
        hasMissionUnlock = true;
        completedMission = mission;

        if (onCompleteDailyMission != null) {
            onCompleteDailyMission(mission);
        }
    }

    public PropertyDailyType ConvertStringToPropertyType(string name) {
        string _v = string.Empty;
        // Tries every enum value before Count by name; any name not among them maps to
        // PropertyDailyType.Count.
        for (int i = 0; i < (int)PropertyDailyType.Count; i++) {
            PropertyDailyType _p = (PropertyDailyType)i;
            _v = _p.ToString();
            if (_v == name) {
                return _p;
            }
        }
        return PropertyDailyType.Count;
    }

    /// <summary>
    /// Convert from string to activation mode enum
    /// </summary>
    /// <returns>The string to activation mode.</returns>
    /// <param name="name">Name.</param>
    public ActivationMode ConvertStringToActivationMode(string name) {
        // Operators that match none of the cases fall back to GreaterThan.
        ActivationMode mode = ActivationMode.GreaterThan;
        switch (name) {
            case ACTIVE_IF_GREATER_THAN:
                mode = ActivationMode.GreaterThan;
                break;
            case ACTIVE_IF_GREATER_THAN_EQUALS:
                mode = ActivationMode.GreaterThanEquals;
                break;
            case ACTIVE_IF_EQUALS_TO:
                mode = ActivationMode.Equals;
                break;
            case ACTIVE_IF_LESS_THAN:
                mode = ActivationMode.LessThan;
                break;
        }
        return mode;
    }
    #endregion

    #region FUNCTION DAILY CHALLENGES
    /// <summary>
    /// GetProperty returns null for a type not in listProps, so callers must pass a listed type.
    /// </summary>
    public void SetValue(PropertyDailyType propType, int value) {
        PropertyDaily prop = GetProperty(propType);
        prop.SetValue(value);
    }

    public void AddValue(PropertyDailyType propType, int value) {
        PropertyDaily prop = GetProperty(propType);
        prop.AddValue(value);
    }

    /// <summary>
    /// Smart variants count a property only while a current daily mission uses it; the job's
    /// conditions are not consulted.
    /// </summary>
    public void SmartSetValue(PropertyDailyType propType, int value) {
        if (!ContainInMission(propType)) {
            return;
        }
        SetValue(propType, value);
    }

    public void SmartAddValue(PropertyDailyType propType, int value) {
        if (!ContainInMission(propType)) {
            return;
        }

        AddValue(propType, value);
    }

    public void SmartIncrease(PropertyDailyType propType) {
        SmartAddValue(propType, 1);
    }

    public void Increase(PropertyDailyType propType) {
        AddValue(propType, 1);
    }

    public void ResetAllProperties() {
        foreach (var item in listProps) {
            item.Reset();
        }
    }

    public bool ContainInMission(PropertyDailyType propertyDaily) {
        for (int i = 0; i < listCurrentMission.Length; i++) {
            if (listCurrentMission[i].condition.GetPropertyType() == propertyDaily) {
                return true;
            }
        }
        return false;
    }
    #endregion
}
