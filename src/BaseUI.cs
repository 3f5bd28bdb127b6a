using RenveVo.StateMachine;
using UnityEngine;

/// <summary>
/// A screen of a ScreenManager: entering fades it in, exiting fades it out. Fading in shows it at
/// once and ends in FadeInEnd after fadeInTime; fading out ends in FadeOutEnd after fadeOutTime,
/// which hides it. Both times run in unscaled time, so screens work while the game is paused.
/// </summary>
public class BaseUI : MonoBehaviour, IState<ScreenManager>
{
    [Header("Fade settings")]
    public float fadeInTime = 0.3f;
    public float fadeOutTime = 0.2f;

    /// <summary>
    /// The screen's content, which subclasses animate.
    /// </summary>
    protected RectTransform m_RectChild0;

    private LTDescr m_FadeCall;

    /// <summary>
    /// Subclasses that override this call it first. A screen without a child animates itself.
    /// </summary>
    protected virtual void OnEnable()
    {
        Transform content = transform.childCount > 0 ? transform.GetChild(0) : transform;
        m_RectChild0 = content.GetComponent<RectTransform>();
    }

    public void OnEnter(ScreenManager owner)
    {
        FadeIn();
    }

    public void OnExit(ScreenManager owner)
    {
        FadeOut();
    }

    public virtual void FadeIn()
    {
        gameObject.SetActive(true);
        EndAfter(fadeInTime, FadeInEnd);
    }

    public virtual void FadeInEnd()
    {
    }

    public virtual void FadeOut()
    {
        EndAfter(fadeOutTime, FadeOutEnd);
    }

    public virtual void FadeOutEnd()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Replaces the fade still running, so a screen shown again while it fades out stays shown.
    /// </summary>
    private void EndAfter(float time, System.Action onEnd)
    {
        if (m_FadeCall != null)
        {
            LeanTween.cancel(m_FadeCall.id);
        }
        m_FadeCall = LeanTween.delayedCall(time, () =>
        {
            m_FadeCall = null;
            // The screen may have gone with its scene in the meantime.
            if (this != null)
            {
                onEnd();
            }
        }).setIgnoreTimeScale(true);
    }
}
