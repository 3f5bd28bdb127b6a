/*
 * One daily mission row. InitMission fills the name, reward rows, description, progress and
 * avatar, and picks the background by state. A claimed mission switches to a countdown layout, and
 * the countdown ticks once a second until the saved date passes. Passing the date marks the
 * mission finished. Claiming posts the reward as a Bonus and records it. A finished mission is
 * re-rolled in this slot. The slot is then reloaded from the manager, and MissionFadeIn is posted
 * so the whole list replays its slide-in.
 */
using DemoObserver;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIMissionElement : MonoBehaviour
{
    public bool inGame = false;
    public Sprite[] spriteBG;
    public Sprite spriteAvatarWait;
    public GameObject descriptionElement;
    public GameObject infoRewardElement;
    public GameObject timeDelayElement;

    public GameObject coinElement;
    public GameObject gemElement;
    public GameObject energyElement;
    public GameObject activeBorder;
    public Button btnClaim;
    public Image background;
    public Text time;
    public Image fillTime;
    public Text description;
    public Text name;
    public Text txtProgress;
    public Text txtCoinReward;
    public Text txtGemReward;
    public Text txtEnergyReward;
    public Image avatar;
    // Private var
    private DailyMission m_Mission;
    private int mMaxMinuteValue;
    private float mTime;
    private DateTime mDate;
    private bool mIsUpdateTime = false;
    // Use this for initialization
    private void Start()
    {
        btnClaim.onClick.AddListener(GetReward);
    }




    public void InitMission(DailyMission mission, DateTime dateTime, bool isFinished = false)
    {
        m_Mission = mission;
        Debug.Log("mission daily coin = " + mission.coin + ", diamond = " + mission.diamond + ", key = " + mission.key);
        mMaxMinuteValue = m_Mission.time * 60;
        mDate = dateTime;
        name.text = m_Mission.name;

        // Reward rows with zero or less are hidden. key maps to the energy row and diamond to the
        // gem row.
        if (m_Mission.key > 0)
        {
            energyElement.SetActive(true);
            txtEnergyReward.text = mission.key + string.Empty;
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
        if (mission.coin > 0)
        {
            coinElement.SetActive(true);
            txtCoinReward.text = m_Mission.coin + string.Empty;
        }
        else
        {
            coinElement.SetActive(false);
        }

        txtProgress.text = string.Empty;
        description.text = m_Mission.description;
        txtProgress.text += m_Mission.condition.GetProperty().GetValue() + "/" + m_Mission.condition.majorActivationValue;


        // A mission with no avatar falls back to the waiting sprite.
        avatar.sprite =( mission.avatar != null)?mission.avatar: spriteAvatarWait;
        // spriteBG needs three entries: 0 for in progress, 1 for completed, and 2 for claimed and
        // waiting.
        if (m_Mission.completed)
        {
            background.sprite = spriteBG[1];
            btnClaim.gameObject.SetActive(true);
            activeBorder.SetActive(true);
            txtProgress.text = string.Empty;
            // A completed mission shows target/target whatever the current value is.
            txtProgress.text += m_Mission.condition.majorActivationValue + "/" + m_Mission.condition.majorActivationValue;
        }
        else
        {
            background.sprite = spriteBG[0];
            btnClaim.gameObject.SetActive(false);
            activeBorder.SetActive(false);
        }
       
        // PrintTime runs here for every mission, claimed or not, so a saved date already in the
        // past can call SetFinish during InitMission.
        PrintTime();

        // Only a claimed mission starts the per-second countdown. It also hides the reward info
        // and the claim button, so the row cannot be claimed twice from here.
        if(m_Mission.IsClaim())
        { 
            mIsUpdateTime = true;
            infoRewardElement.SetActive(false);
            timeDelayElement.SetActive(true);
            background.sprite = spriteBG[2];
            avatar.sprite = spriteAvatarWait;
            description.text = string.Empty;
            txtProgress.text = string.Empty;
            name.text = "Mission available in...";
            activeBorder.SetActive(false);
            btnClaim.gameObject.SetActive(false);
        }
        else
        {
            infoRewardElement.SetActive(true);
            descriptionElement.SetActive(true);
            timeDelayElement.SetActive(false);
        }
      
    }


    // Update is called once per frame
    void Update()
    {
        if (!mIsUpdateTime)
            return;
        // Time builds up until it reaches 1 s, and the reset to 0 keeps the redraw near once a
        // second.
        mTime += Time.deltaTime;

        if (mTime >= 1)
        {
            PrintTime();
            mTime = 0;
        }
    }

    public void PrintTime()
    {
        string stringDisplay = string.Empty;
        // Nonzero parts are prefixed, so 1 h 0 min 5 s reads "1h 5s ". Finishing depends only on
        // the seconds part. At -1.2 s, Seconds is -1, so ticking stops and SetFinish(true) is
        // called; at -0.5 s, Seconds is 0, so neither happens.
        TimeSpan timeSpan = mDate.Subtract(DateTime.Now);

        if (timeSpan.Seconds > 0)
        {
            stringDisplay = timeSpan.Seconds + "s " + stringDisplay;
        }
        else if (timeSpan.Seconds < 0)
        {
            mIsUpdateTime = false;
            m_Mission.SetFinish(true);
        }

        if (timeSpan.Minutes > 0)
        {
            stringDisplay = timeSpan.Minutes + "m " + stringDisplay;
        }
        if (timeSpan.Hours > 0)
        {
            stringDisplay = timeSpan.Hours + "h " + stringDisplay;
        }
        if (timeSpan.Days > 0)
        {
            stringDisplay = timeSpan.Days + "d " + stringDisplay;
        }
        time.text = stringDisplay;
    }
    public void GetReward()
    {
        Debug.Log("Claim mission: " + m_Mission.name);
        SoundManager.Instance.PlayOneShot(SoundType.UIClaimReward);
        // The Bonus is posted before SetClaim, so it carries this mission's coin, diamond and key.
        this.PostEvent(EventID.OnClaimBonus, new Bonus(btnClaim.GetComponent<RectTransform>().transform.position, m_Mission.coin, m_Mission.diamond, m_Mission.key));
        FBAnalytics.Instance.TrackClaimMission(m_Mission.name);
        GAManager.Instance.TrackClaimMission(m_Mission.name);
        m_Mission.SetClaim();

        if (m_Mission.finished)
        {
            DailyMissionManager.Instance.RandomMission(m_Mission.idElement);
        }

        // idElement indexes both listCurrentMission and the TimeDaily_ key, so it must be a valid
        // daily slot.
        int index = m_Mission.idElement;
        DailyMission mission = DailyMissionManager.Instance.listCurrentMission[index];
        DateTime date = DateTime.Parse(PlayerPrefs.GetString("TimeDaily_" + m_Mission.idElement));

        // The slot is reloaded from the manager, so a re-rolled mission replaces the claimed one
        // in this row.
        InitMission(mission, date);
        // Fade In all mission element
        this.PostEvent(EventID.MissionFadeIn);
    }
}
