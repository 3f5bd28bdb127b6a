using DemoObserver;
using RenveVo.StateMachine;
using System;
using UIExtention;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily mission screen: lists the current daily missions plus the job slot, and replays their
/// slide-in whenever a mission is claimed.
/// </summary>
public class UIDailyMission : BaseUI
{
    public UIMissionElement[] dailyMissionElements;
    public UIJobElement jobElement;
    public Button btnOk;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Init runs on every enable, so the list and countdowns are rebuilt from the manager and
        // saved times each time the screen opens.
        Init(DailyMissionManager.Instance.listCurrentMission);
        AddListeners();
    }
    public override void FadeOut()
    {
        base.FadeOut();
        // The listener is dropped on fade-out so a claim posted while the screen is hidden does
        // not animate these elements.
        RemoveListeners();
    }

    public override void FadeOutEnd()
    {
        base.FadeOutEnd();
    }
    
    private void AddListeners()
    {
        this.RegisterListener(EventID.MissionFadeIn, (param) => { AnimationFadeIn(); });
    }

    private void RemoveListeners()
    {
        this.RemoveListener(EventID.MissionFadeIn);
    }

    void Init(DailyMission[] arrDailyMission)
    {
        DateTime[] arrDate = new DateTime[3];
        arrDate[0] = DateTime.Parse(PlayerPrefs.GetString("TimeDaily_" + 0));
        arrDate[1] = DateTime.Parse(PlayerPrefs.GetString("TimeDaily_" + 1));
        arrDate[2] = DateTime.Parse(PlayerPrefs.GetString("TimeDaily_" + 2));

        for (int i = 0; i < arrDailyMission.Length; i++)
        {
            dailyMissionElements[i].InitMission(arrDailyMission[i], arrDate[i]);
        }
        jobElement.Init();
        AnimationFadeIn();
    }

    void AnimationFadeIn()
    {
        for (int i = 0; i < dailyMissionElements.Length; i++)
        {
            RectTransform rect = dailyMissionElements[i].GetComponent<RectTransform>();
            // Every element starts 1440 units left and slides to x = 0; element i waits i * 0.1 s,
            // so three rows finish at 0.5, 0.6 and 0.7 s.
            rect.anchoredPosition = new Vector2(-1440, rect.anchoredPosition.y);
            LeanTween.moveX(rect, 0, 0.5f).setDelay(i * 0.1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutCirc);
        }
    }

    public void BtnOK()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeOut);
        MainMenuManager.Instance.Pop();
    }



    // Update is called once per frame
    private void Update()
    {
#if UNITY_EDITOR
        if(Input.GetKeyDown(KeyCode.E))
        {
            this.PostEvent(EventID.OnClaimBonus, new Bonus(btnOk.GetComponent<RectTransform>().transform.position, 100, 100, 100));
        }
#endif
        if(Input.GetKeyDown(KeyCode.F))
        {
            this.PostEvent(EventID.OnCheckNotification);
        }
    }
}
