/*
 * Coin pack popup. Each pack is initialized as the screen starts fading in, and each pack's
 * UIAnimationElement plays only after the fade-in ends. OK re-enables the top bar buttons, plays
 * the close sound and pops this popup.
 */
using DemoObserver;
using RenveVo.StateMachine;
using UnityEngine;

public class UIBuyCoin : ScaleScreen
{
    public UIPackCoin[] packCoins;

    public override void FadeIn()
    {
        base.FadeIn();
        Init();
    }

    private void Init()
    {
        for (int i = 0; i < packCoins.Length; i++)
        {
            packCoins[i].Init();
        }
    }

    public override void FadeInEnd()
    {
        base.FadeInEnd();
        AnimationFadeIn();
    }
    private void AnimationFadeIn()
    {
        for (int i = 0; i < packCoins.Length; i++)
        {
            // Every pack must carry a UIAnimationElement, or this line throws.
            packCoins[i].GetComponent<UIAnimationElement>().DoAnimate();
        }
    }

    public void BtnOK()
    {
        this.PostEvent(EventID.OnTopBarInteractable, true);
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeOut);
        PopupManager.Instance.Pop();
    }
}
