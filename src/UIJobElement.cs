/*
 * One row for the current job in the daily mission screen. Init picks the job by the saved Job
 * index and fills the name, reward rows, progress and claim button. It then starts a countdown to
 * the saved TimeJob date, which Update redraws once a second. Claiming posts the reward as a
 * Bonus, records the claim, re-rolls missions when the job is finished, rebuilds the row and
 * slides it in again.
 */
using DemoObserver;
using RenveVo.StateMachine;
using System;
using UnityEngine;
using UnityEngine.UI;


public class UIJobElement : MonoBehaviour
{
    [Header("Rewards")]
    public Text txtCoinReward;
    public GameObject coinElement;

    public Text txtGemReward;
    public GameObject gemElement;
    public Text txtEnergyReward;
    public GameObject energyElement;
    [Header("Description")]
    public Text description;
    public Text name;
    public Text time;
    public Text txtProgress;
    public Image fillProgress;
    public GameObject activeBoder;
    public Button btnClaim;

    // private var
    private DailyMission m_Mission;
    private DateTime m_Date;
    private bool m_IsUpdateTime = false;
    private float m_Time = 0;
    // Use this for initialization
    void Start()
    {
        btnClaim.onClick.AddListener(GetReward);
    }


    public void Init()
    {
        int count = PlayerPrefs.GetInt("Job");
        // The saved Job value is 1-based, so 1 selects listJob[0], and the value must be at least
        // 1.
        m_Mission = DailyMissionManager.Instance.listJob[count-1];
        // idElement is set to 3 here, and GetReward passes it on to RandomMission.
        m_Mission.idElement = 3;
        m_Mission.CheckComplete();
        // With Job = 4, the label reads "4/10 : " followed by the mission description.
        name.text = PlayerPrefs.GetInt("Job") + "/10 : ";
        name.text += m_Mission.description;
        m_Date = DateTime.Parse(PlayerPrefs.GetString("TimeJob"));

        // Reward rows with zero or less are hidden. key is shown in the energy row and diamond in
        // the gem row.
        if (m_Mission.key > 0)
        {
            energyElement.SetActive(true);
            txtEnergyReward.text = m_Mission.key + string.Empty;
        }
        else
        {
            energyElement.SetActive(false);
        }

        if (m_Mission.diamond > 0)
        {
            gemElement.SetActive(true);
            txtGemReward.text = m_Mission.diamond + string.Empty;
        }
        else
        {
            gemElement.SetActive(false);
        }
        if (m_Mission.coin > 0)
        {
            coinElement.SetActive(true);
            txtCoinReward.text = m_Mission.coin + string.Empty;
        }
        else
        {
            coinElement.SetActive(false);
        }

        txtProgress.text = string.Empty;
        description.text = string.Empty;
        ConditionDaily condition = m_Mission.condition;
        description.text += m_Mission.condition.desc;
        txtProgress.text += condition.GetProperty().GetValue() + "/" + condition.majorActivationValue;
        fillProgress.fillAmount = m_Mission.CurrentPercent;

        // A completed job shows target/target, so a value past the target, such as 7 of 5, still
        // reads 5/5.
        if (m_Mission.completed)
        {
            btnClaim.gameObject.SetActive(true);
            activeBoder.SetActive(true);
            txtProgress.text = string.Empty;
            txtProgress.text += condition.majorActivationValue + "/" + condition.majorActivationValue;
        }
        else
        {
            btnClaim.gameObject.SetActive(false);
            activeBoder.SetActive(false);
        }
        m_IsUpdateTime = true;
        PrintTime();
    }



    // Update is called once per frame
    void Update()
    {
        if (!m_IsUpdateTime)
            return;

        // deltaTime builds up until it reaches 1 s. Resetting it to 0 drops the overshoot, so the
        // text refreshes about once a second.
        m_Time += Time.deltaTime;

        if (m_Time >= 1)
        {
            PrintTime();
            m_Time = 0;
        }
    }

    public void PrintTime()
    {
        string stringDisplay = string.Empty;
        // Remaining time is TimeJob minus now. Days and hours are shown as prefixes, so 1 day 5 h
        // 30 min reads "1d 5h ". Minutes appear only when both are zero and time remains, so 42
        // min reads "42m ". Past the deadline the text is empty.
        TimeSpan timeSpan = m_Date.Subtract(DateTime.Now);
        if (timeSpan.Hours > 0)
        {
            stringDisplay = timeSpan.Hours + "h " + stringDisplay;
        }

        if (timeSpan.Days > 0)
        {
            stringDisplay = timeSpan.Days + "d " + stringDisplay;
        }
        // In the last hour the minutes are shown instead.
        if (stringDisplay.Length == 0 && timeSpan.Ticks > 0)
        {
            stringDisplay = timeSpan.Minutes + "m ";
        }
        time.text = stringDisplay;
    }


    public void GetReward()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIClaimReward);
        FBAnalytics.Instance.TrackClaimMission(m_Mission.name);
        GAManager.Instance.TrackClaimMission(m_Mission.name);
        // The claim button is hidden and the fill cleared before the reward is posted from the
        // button's position. The Bonus amounts come from this job's coin, diamond and key.
        btnClaim.gameObject.SetActive(false);
        fillProgress.fillAmount = 0;
        this.PostEvent(EventID.OnClaimBonus, new Bonus(btnClaim.GetComponent<RectTransform>().transform.position, m_Mission.coin, m_Mission.diamond, m_Mission.key));
        m_IsUpdateTime = true;
        m_Mission.SetClaim();

        // A finished job re-rolls the mission for its idElement and also calls the no-argument
        // RandomMission.
        if (m_Mission.finished)
        {
            DailyMissionManager.Instance.RandomMission(m_Mission.idElement);
            DailyMissionManager.Instance.RandomMission();
        }
        // Init re-reads Job and TimeJob from PlayerPrefs, so the row shows whatever the claim and
        // re-roll left there. It then slides in from x = -1440 over 0.5 s.
        Init();
        RectTransform rect = GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(-1440, rect.anchoredPosition.y);
        LeanTween.moveX(rect, 0, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutCirc);
    }
}
