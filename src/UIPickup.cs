/*
 * Shows the power-up upgrade screen: each fade-in refreshes every element, then slides the
 * elements in from the right one after another.
 */
using UnityEngine;

public class UIPickup : ScaleScreen
{
    [Header("Components")]
    public UIPickupElement[] elements;

    // UI logic

    public override void FadeIn()
    {
        base.FadeIn();

        Refresh();
        AnimationFadeIn();
    }

    private void Refresh()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].Refresh();
        }
    }

    private void AnimationFadeIn()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            RectTransform rect = elements[i].GetComponent<RectTransform>();
            // Each element starts at x 1440 and moves to 0 in 0.5 s, delayed 0.1 s per index, so
            // element 3 starts at 0.3 s; ignoring time scale keeps it moving when time scale is
            // zero.
            rect.anchoredPosition = new Vector2(1440, rect.anchoredPosition.y);
            LeanTween.moveX(rect, 0f, 0.5f).setDelay(0.1f * i).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutCirc);
        }
    }

    public void Close()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFadeOut);
        Singleton<MainMenuManager>.Instance.Pop();
    }
}
