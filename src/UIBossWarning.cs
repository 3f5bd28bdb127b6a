/*
 * Shows a boss warning banner that slides in from the right and hides itself after a set time.
 * FadeIn plays the warning sound, activates the object and starts the timer. Update counts the
 * timer down and calls FadeOut at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBossWarning : MonoBehaviour
{
    [Header("Components")]
    public Image imgAvatar;
    public Text txtMissionName;
    public RectTransform rectTick;
    public RectTransform rectGroup;
    protected RectTransform m_RectTrans;

    [Header("Anim settings")]
    public float stayTime = 1.5f;

    protected float m_Timer;


    void Awake()
    {
        this.m_RectTrans = transform.GetChild(0).GetComponent<RectTransform>();
    }

    public void FadeIn()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIBossWarning);
        this.gameObject.SetActive(true);
        m_Timer = stayTime;
        rectGroup.anchoredPosition = new Vector2(1440f, rectGroup.anchoredPosition.y);

        LeanTween.moveX(rectGroup, 0f, .5f)
            .setIgnoreTimeScale(true)
            .setEase(LeanTweenType.easeInOutCirc);
    }

    public void FadeOut()
    {
        this.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (this.gameObject.activeSelf)
        {
            if (m_Timer > 0)
            {
                // The countdown uses scaled time, so it stops while Time.timeScale is 0, unlike
                // the unscaled slide. stayTime includes the half-second slide.
                m_Timer -= Time.deltaTime;
            }
            else
            {
                FadeOut();
            }
        }
    }
}
