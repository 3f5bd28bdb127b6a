using UnityEngine;

/// <summary>
/// A popup whose content pops up from nothing as it fades in and shrinks away as it fades out.
/// </summary>
public class ScalePopup : BaseUI
{
    public override void FadeIn()
    {
        base.FadeIn();
        m_RectChild0.localScale = Vector3.zero;
        LeanTween.scale(m_RectChild0, Vector3.one, fadeInTime).setEase(LeanTweenType.easeInOutQuad).setIgnoreTimeScale(true);
    }

    public override void FadeOut()
    {
        base.FadeOut();
        LeanTween.scale(m_RectChild0, Vector3.zero, fadeOutTime).setEase(LeanTweenType.easeInOutQuad).setIgnoreTimeScale(true);
    }
}
