using UnityEngine;

/// <summary>
/// A screen whose content grows from a slightly smaller size to its full size as it fades in.
/// </summary>
public class ScaleScreen : BaseUI
{
    public float startScale = 0.8f;

    public override void FadeIn()
    {
        base.FadeIn();
        m_RectChild0.localScale = Vector3.one * startScale;
        LeanTween.scale(m_RectChild0, Vector3.one, fadeInTime).setEase(LeanTweenType.easeInOutCirc).setIgnoreTimeScale(true);
    }
}
