/*
 * Toast shown for a finished mission. FadeIn plays a sound, fills the avatar and name when a
 * mission is given, and slides the group from x = 1440 to 480 over 0.5 s. Update counts stayTime
 * down and deactivates the object when it runs out.
 */
using RenveVo.StateMachine;
using UnityEngine;
using UnityEngine.UI;


public class UIMissionCompleted : MonoBehaviour
{
    [Header("Components")]
    public Image imgAvatar;
    public Text txtMissionName;
    public RectTransform rectTick;
    public RectTransform rectGroup;
    [Header("Anim settings")]
    public float stayTime = 1.5f;
    protected RectTransform m_RectTrans;
    protected float m_Timer;
    private void Awake()
    {
        m_RectTrans = transform.GetChild(0).GetComponent<RectTransform>();
    }


    public void FadeIn(DailyMission mission)
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIAchievementUnlock);
        gameObject.SetActive(true);
        m_Timer = stayTime;
        // A null mission still shows the toast, but with the avatar and name left from the
        // previous call.
        if (mission != null)
        {
            imgAvatar.sprite = mission.avatar;
            txtMissionName.text = mission.name;
        }
        rectGroup.anchoredPosition = new Vector2(1440, rectGroup.anchoredPosition.y);
        LeanTween.moveX(rectGroup, 480, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutCirc);
    }

    public void FadeOut()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeSelf)
        {
            if (m_Timer > 0)
            {
                m_Timer -= Time.deltaTime;
            }
            else FadeOut();
        }
    }
}
