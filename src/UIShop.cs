using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Which packs a shop lists.
/// </summary>
public enum IAPType
{
    Gem,
    StarterPack
}

/// <summary>
/// Lists the in-app packs of its type with the gems each gives, one Text row a pack; rows left
/// over are hidden. It only shows the packs: nothing here buys one.
/// </summary>
public class UIShop : ScaleScreen
{
    [Header("Components")]
    public Text[] rows;

    public IAPType ShopType { get; set; }

    public override void FadeIn()
    {
        base.FadeIn();
        Refresh();
    }

    public void Refresh()
    {
        int row = 0;
        for (int i = 0; i < GameConfig.IAP_PACK_NAMES.Length; i++)
        {
            string pack = GameConfig.IAP_PACK_NAMES[i];
            // The starter pack lists alone; the gem shop lists every other pack.
            bool isStarter = pack == GameConfig.IAP_STARTER_PACK;
            if (isStarter != (ShopType == IAPType.StarterPack))
            {
                continue;
            }
            rows[row].gameObject.SetActive(true);
            rows[row].text = pack + ": " + GameConfig.GetIAPGemReceive(pack) + " gems";
            row++;
        }

        for (; row < rows.Length; row++)
        {
            rows[row].gameObject.SetActive(false);
        }
    }

    public void BtnOK()
    {
        // Unlocks the top bar buttons that were locked when this popup opened.
        this.PostEvent(EventID.OnTopBarInteractable, true);
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeOut);
        PopupManager.Instance.Pop();
    }
}
