/// <summary>
/// An energy pack of the BuyEnergy popup.
/// </summary>
public class UIPackEnergy : UIPack
{
    protected override void Give()
    {
        Profile.Instance.Energy += amount;
        GAManager.Instance.TrackBuyEnergy(name);
        SoundManager.Instance.PlayOneShot(SoundType.UIBuyEnergy);
    }
}
