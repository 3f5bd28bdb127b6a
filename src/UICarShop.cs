/*
 * Shows one text row per car and lets the player pick or buy one. FadeIn and every choice call
 * Refresh, which rewrites all rows from DataManager's vehicle data and the Profile's unlocks and
 * current car. For a locked car, BtnVehicle takes its price from the coins before making it
 * current, or shows the more-coins notice when the coins fall short.
 */
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the cars, one row each in VehicleType order: choosing an unlocked car makes it the
/// current one; a locked car is unlocked for its price in coins first.
/// </summary>
public class UICarShop : BaseUI
{
    [Header("Components")]
    public Text[] rows;

    public override void FadeIn()
    {
        base.FadeIn();
        Refresh();
    }

    private void Refresh()
    {
        Profile profile = Profile.Instance;
        // Row i stands for VehicleType i, and the current car reads "chosen" whatever its lock
        // state.
        for (int i = 0; i < rows.Length; i++)
        {
            VehicleData data = DataManager.Instance.GetVehicleData((VehicleType)i);
            string state = profile.IsUnlockedVehicle(data.vehicleType) ? "unlocked" : data.price + " coins";
            rows[i].text = data.name + ": " + (i == profile.CurrentVehicle ? "chosen" : state);
        }
    }

    public void BtnVehicle(int index)
    {
        Profile profile = Profile.Instance;
        VehicleType type = (VehicleType)index;
        if (!profile.IsUnlockedVehicle(type))
        {
            int price = DataManager.Instance.GetVehicleData(type).price;
            // A balance equal to the price is enough: 100 coins buy a 100-coin car and leave 0.
            if (profile.Coin < price)
            {
                SoundManager.Instance.PlayOneShot(SoundType.UIFail);
                PopupManager.Instance.ShowNotification(PopupType.MoreCoins, "Not enough coins", "Not enough coins!", "More coins");
                return;
            }
            profile.Coin -= price;
            profile.UnlockedVehicle(type);
            SoundManager.Instance.PlayOneShot(SoundType.UIUnlock);
            // Lets the top bar redraw the lowered coin count.
            this.PostEvent(EventID.OnTopBarUpdate);
        }
        SoundManager.Instance.PlayOneShot(SoundType.UIClick);
        profile.CurrentVehicle = index;
        Refresh();
    }

    public void Back()
    {
        SoundManager.Instance.PlayOneShot(SoundType.UIFadeOut);
        MainMenuManager.Instance.HideAndPushScreen("Upgrade");
    }
}
