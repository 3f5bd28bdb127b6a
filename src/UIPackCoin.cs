/// <summary>
/// A coin pack of the BuyCoin popup.
/// </summary>
public class UIPackCoin : UIPack
{
    protected override void Give()
    {
        Profile.Instance.Coin += amount;
        GAManager.Instance.TrackBuyCoin(name);
        SoundManager.Instance.PlayOneShot(SoundType.UIBuyCoin);
    }
}
