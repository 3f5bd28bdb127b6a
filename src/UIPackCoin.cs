using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin pack of the BuyCoin popup, bought with gems. Its button (btnBuy) is wired in Start;
/// analytics name the pack by its GameObject's name.
/// </summary>
public class UIPackCoin : MonoBehaviour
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
            profile.Coin += amount;
            GAManager.Instance.TrackBuyCoin(name);
            SoundManager.Instance.PlayOneShot(SoundType.UIBuyCoin);
            this.PostEvent(EventID.OnTopBarUpdate);
        }
        else
        {
            SoundManager.Instance.PlayOneShot(SoundType.UIFail);
            PopupManager.Instance.ShowNotification(PopupType.MoreGems, "Not enough gems", "Not enough gems!", "More gems");
        }
    }
}
