using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An energy pack of the BuyEnergy popup, bought with gems. Its button (btnBuy) is wired in
/// Start; analytics name the pack by its GameObject's name.
/// </summary>
public class UIPackEnergy : MonoBehaviour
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
            profile.Energy += amount;
            GAManager.Instance.TrackBuyEnergy(name);
            SoundManager.Instance.PlayOneShot(SoundType.UIBuyEnergy);
            this.PostEvent(EventID.OnTopBarUpdate);
        }
        else
        {
            SoundManager.Instance.PlayOneShot(SoundType.UIFail);
            PopupManager.Instance.ShowNotification(PopupType.MoreGems, "Not enough gems", "Not enough gems!", "More gems");
        }
    }
}
