/*
 * Energy pack popup. Packs are initialized when the fade-in starts and animated through their
 * UIAnimationElement when it ends.
 */
using DemoObserver;
using RenveVo.StateMachine;
using UnityEngine;

public class UIBuyEnergy : ScaleScreen
{
    public UIPackEnergy[] packs;

    // Use this for initialization
    public override void FadeIn()
    {
        base.FadeIn();
        Init();
    }

    private void Init()
    {
        for (int i = 0; i < packs.Length; i++)
        {
            packs[i].Init();
        }
    }

    public override void FadeInEnd()
    {
        base.FadeInEnd();
        AnimationFadeIn();
    }

    private void AnimationFadeIn()
    {
        for (int i = 0; i < packs.Length; i++)
        {
            packs[i].GetComponent<UIAnimationElement>().DoAnimate();
        }
    }

    public void BtnOK()
    {
        // Posting true re-enables the top bar buttons that TopBar disabled when it opened this
        // popup, before the popup is closed.
        this.PostEvent(EventID.OnTopBarInteractable, true);
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeOut);
        PopupManager.Instance.Pop();
    }
}
