using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pack of a buy popup, bought with gems. Its button (btnBuy) is wired in Start; analytics name
/// the pack by its GameObject's name.
/// </summary>
public abstract class UIPack : MonoBehaviour
{
    [Header("Pack")]
    public int amount;
    public int price;

    [Header("Components")]
    public Text txtAmount;
    public Text txtPrice;
    public Button btnBuy;

    private void Start()
    {
        btnBuy.onClick.AddListener(Buy);
    }

    public void Init()
    {
        txtAmount.text = amount.ToString();
        txtPrice.text = price.ToString();
    }

    private void Buy()
    {
        Profile profile = Profile.Instance;
        if (profile.Gem >= price)
        {
            profile.Gem -= price;
            Give();
            this.PostEvent(EventID.OnTopBarUpdate);
        }
        else
        {
            SoundManager.Instance.PlayOneShot(SoundType.UIFail);
            PopupManager.Instance.ShowNotification(PopupType.MoreGems, "Not enough gems", "Not enough gems!", "More gems");
        }
    }

    /// <summary>
    /// Adds the pack's amount, tracks the purchase and plays its sound.
    /// </summary>
    protected abstract void Give();
}
