/*
 * Lets the player pick a paint color for the current vehicle and pay gems to unlock it. Awake
 * binds one button per color index, and each button calls ChooseColor. ChooseColor marks the pick
 * with a tick and posts OnChooseColor so the model shows the color. BuyColor charges a flat 10
 * gems and records the unlock in Profile. UpdateTick then shows the buy button only for a locked
 * color and saves an owned pick as the current color. Close posts OnWeaponListShow tagged
 * ColorBoard so Upgrade slides this panel out before the weapon list comes back.
 */
using DemoObserver;
using UnityEngine;
using UnityEngine.UI;

public class ColorBoard : MonoBehaviour
{
    public ColorButton[] colorButtons;
    public Text txtPrice;
    public Button btnBuy;

    public VehicleType currentVehicle;

    public VehicleColor targetColor;

    private void Awake()
    {
        for (int i = 0; i < colorButtons.Length; i++)
        {
            // Copied on each pass so every listener keeps its own color; a lambda over i alone
            // would see the loop's final value. Button i, sprite i and color value i must line up,
            // since UpdateTick also indexes the buttons by the color's numeric value.
            VehicleColor color = (VehicleColor)i;
            colorButtons[i].button.image.sprite = Singleton<ResourcesManager>.Instance.colorsButton[i];
            colorButtons[i].tick.gameObject.SetActive(false);
            colorButtons[i].button.onClick.AddListener(() => ChooseColor(color));
        }

        btnBuy.onClick.AddListener(BuyColor);

        targetColor = (VehicleColor)Singleton<Profile>.Instance.CurrentColor;
    }

    public void Close()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFadeOut);
        this.PostEvent(EventID.OnWeaponListShow, Upgrade.SubPanel.ColorBoard);
    }

    private void ChooseColor(VehicleColor color)
    {
        currentVehicle = (VehicleType)Singleton<Profile>.Instance.CurrentVehicle;
        targetColor = color;
        UpdateTick();

        this.PostEvent(EventID.OnChooseColor, targetColor);
    }

    private void BuyColor()
    {
        // The color goes to the vehicle chosen now, which may have changed since the last pick.
        currentVehicle = (VehicleType)Singleton<Profile>.Instance.CurrentVehicle;
        // The price is a flat 10 gems; with exactly 10 the purchase goes through and leaves 0.
        if (Singleton<Profile>.Instance.Gem >= 10)
        {
            Singleton<FBAnalytics>.Instance.TrackUnlockColor((int)currentVehicle, targetColor.ToString(), Singleton<Profile>.Instance.DayFromInstall);
            Singleton<GAManager>.Instance.TrackUnlockColor(Singleton<Profile>.Instance.CurrentVehicle, currentVehicle.ToString(), targetColor.ToString());
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIUpgradeWeapon);
            Singleton<Profile>.Instance.DoBuyColor(currentVehicle, targetColor);
            Singleton<Profile>.Instance.Gem -= 10;
            UpdateTick();
            this.PostEvent(EventID.OnTopBarUpdate);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFail);
            Singleton<PopupManager>.Instance.ShowNotification(PopupType.MoreGems, "Not enough gems", "Not enough gems!", "More gems");
        }
    }

    private void UpdateTick()
    {
        for (int i = 0; i < colorButtons.Length; i++)
        {
            colorButtons[i].tick.gameObject.SetActive(false);
        }

        bool isUnlocked = Singleton<Profile>.Instance.IsUnlockedColor(currentVehicle, targetColor);
        colorButtons[(int)targetColor].tick.gameObject.SetActive(true);
        btnBuy.gameObject.SetActive(!isUnlocked);

        // Only an owned color becomes the saved current color; a locked pick stays a preview on
        // the model and is not stored.
        if (isUnlocked)
        {
            Singleton<Profile>.Instance.CurrentColor = (int)targetColor;
        }
    }
}

[System.Serializable]
public class ColorButton : MonoBehaviour
{
    public Button button;
    public Image tick;
}
