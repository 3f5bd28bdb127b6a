/*
 * Runs a timed full-screen dissolve transition as a small state machine in Update. FadeIn shows
 * the image and sets the dissolve location to 1. Update then walks through FadeIn, Stay and
 * FadeOut, each lasting FADE_TIME seconds, and hides the image at the end, about six seconds in
 * all.
 */
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;

public class Loading : MonoBehaviour
{
    public enum State
    {
        None,
        FadeIn,
        Stay,
        FadeOut,
    }

    private const float FADE_TIME = 2f;
    private const float FADE_STAY = 2f;

    public Image fadeImage;
    public UIDissolve dissolve;

    protected float m_RefFadeIn;
    protected float m_RefFadeOut;

    protected float m_Timer;

    protected State m_CurrState;

    void Awake()
    {
        fadeImage.gameObject.SetActive(false);
        m_Timer = 0f;
        m_CurrState = State.None;
    }

    public void FadeIn()
    {
        fadeImage.gameObject.SetActive(true);
        this.dissolve.location = 1;

        m_CurrState = State.FadeIn;
        m_Timer = FADE_TIME;
    }

    public void FadeOut()
    {
        m_Timer = FADE_TIME;
        m_CurrState = State.FadeOut;
    }

    void Update()
    {
        // Unscaled time keeps the transition running while Time.timeScale is 0.
        m_Timer -= Time.unscaledDeltaTime;

        if (m_CurrState == State.FadeIn)
        {
            if (m_Timer > 0)
            {
                this.dissolve.location = Mathf.SmoothDamp(dissolve.location, 0, ref m_RefFadeIn, .5f);
            }
            else
            {
                m_Timer = FADE_TIME;
                m_CurrState = State.Stay;
            }
        }

        // The checks are not else-if, so a state entered earlier in this frame also runs here. The
        // timer is reset on each change, so the new state never ends in the same frame.
        if (m_CurrState == State.Stay)
        {
            if (m_Timer <= 0)
            {
                m_Timer = FADE_TIME;
                m_CurrState = State.FadeOut;
            }
        }

        if (m_CurrState == State.FadeOut)
        {
            if (m_Timer > 0)
            {
                this.dissolve.location = Mathf.SmoothDamp(dissolve.location, 1, ref m_RefFadeOut, .5f);
            }
            else
            {
                fadeImage.gameObject.SetActive(false);
                m_CurrState = State.None;
            }
        }
    }
}
