/*
 * Checks the popup layer: the top bar's balances and buttons, the coin, energy and gem shops,
 * notifications, and the main menu's screen stack. Most steps tap buttons and read Show(). Its
 * "screen <path>" lines list the open screens, and its "<path>: <text>" lines give the shown text.
 * Other steps call PopupManager or MainMenuManager directly. A fresh profile shows 10 energy, 100
 * coins and 10 gems.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
    [Fact]
    public void TopBarShowsBalancesAndLocksItsButtonsWhileABuyPopupIsOpen()
    {
        string shown = Show();
        // Energy above the maximum is shown as it is: 10 of 5.
        Assert.Contains("TopBar/txtEnergy: 10/5", shown);
        Assert.Contains("TopBar/txtCoin: 100", shown);
        Assert.Contains("TopBar/txtGem: 10", shown);

        Tap("TopBar/BuyCoin");
        Wait(0.5f);
        Assert.Contains("screen Managers/PopupManager/BuyCoin", Show());
        // While the coin shop is open, the other top bar buttons are inactive, so Commands.Tap
        // returns false.
        Assert.False(Commands.Tap("TopBar/BuyGem"));
        Tap("BuyCoin/OK");
        Wait(0.5f);
        Assert.DoesNotContain("screen Managers/PopupManager/BuyCoin", Show());
        Tap("TopBar/BuyEnergy");
        Wait(0.5f);
        Assert.Contains("screen Managers/PopupManager/BuyEnergy", Show());
        Tap("BuyEnergy/OK");

        Profile.Energy = 4;
        PlayerPrefs.SetString(EnergyManager.KEY_TIME_NEXT, DateTime.Now.AddMinutes(10).ToString());
        Wait(2.1f);
        // With the next refill 10 minutes away, the countdown read 2.1 seconds later shows 09m and
        // some seconds.
        Assert.Matches(@"TopBar/txtEnergyCount: 09m \d\ds", Show());

        // The missions screen's bonus key is for the editor only: here it grants nothing.
        Tap("Missions");
        Wait(0.5f);
        Commands.Run("key E");
        Wait(2);
        // Coins, gems and energy all match their values from before the key press.
        Assert.Equal(100, Profile.Coin);
        Assert.Equal(10, Profile.Gem);
        Assert.Equal(4, Profile.Energy);
    }

    [Fact]
    public void PacksAreBoughtWithGemsAndTooFewGemsLeadToTheGemShop()
    {
        Tap("TopBar/BuyCoin");
        Wait(0.5f);
        Assert.Contains("BuyCoin/PACK2/txtAmount: 600", Show());
        Tap("BuyCoin/PACK2/Buy");
        // PACK2 trades 5 of the 10 gems for 600 coins: 100 + 600 = 700.
        Assert.Equal(5, Profile.Gem);
        Assert.Equal(700, Profile.Coin);
        Assert.Contains("design Events:BuyCoin:PACK2", GameAnalytics.Events);
        Assert.Contains("TopBar/txtCoin: 700", Show());
        Tap("BuyCoin/OK");
        Wait(0.5f);

        Tap("TopBar/BuyEnergy");
        Wait(0.5f);
        Tap("BuyEnergy/PACK1/Buy");
        // Energy PACK1 costs 2 gems and adds one energy, taking 10 to 11.
        Assert.Equal(3, Profile.Gem);
        Assert.Equal(11, Profile.Energy);
        Assert.Contains("design Events:BuyEnergy:PACK1", GameAnalytics.Events);

        // The 3 gems left are too few for PACK2, so nothing changes. OK on the notice closes it
        // and opens the gem shop.
        Tap("BuyEnergy/PACK2/Buy");
        Wait(0.5f);
        Assert.Equal(3, Profile.Gem);
        Assert.Equal(11, Profile.Energy);
        Assert.Contains("Notification/txtDescription: Not enough gems!", Show());
        Tap("Notification/OK");
        Wait(0.5f);
        string shown = Show();
        Assert.DoesNotContain("screen Managers/PopupManager/Notification", shown);
        Assert.Contains("screen Managers/PopupManager/BuyGem", shown);
    }

    [Fact]
    public void NotificationsShowAboveOrInsteadOfTheScreenAndTheShopListsItsPacks()
    {
        PopupManager popups = PopupManager.Instance;
        bool acted = false;
        // ShowNotification keeps the top bar on screen and runs the given action when OK is
        // tapped.
        popups.ShowNotification(PopupType.Notice, "Hello", "Shown above", "Fine", () => acted = true);
        Wait(0.5f);
        string shown = Show();
        Assert.Contains("screen Managers/PopupManager/TopBar", shown);
        Assert.Contains("Notification/txtTitle: Hello", shown);
        Assert.Contains("Notification/txtButton: Fine", shown);
        Tap("Notification/OK");
        Wait(0.5f);
        Assert.True(acted);
        Assert.DoesNotContain("screen Managers/PopupManager/Notification", Show());

        // ForceNotification hides the top bar until OK is tapped, which brings the bar back.
        popups.ForceNotification("Sorry", "Shown instead", "OK");
        Wait(0.5f);
        shown = Show();
        Assert.DoesNotContain("screen Managers/PopupManager/TopBar", shown);
        Assert.Contains("Notification/txtDescription: Shown instead", shown);
        Tap("Notification/OK");
        Wait(0.5f);
        shown = Show();
        Assert.Contains("screen Managers/PopupManager/TopBar", shown);
        Assert.DoesNotContain("screen Managers/PopupManager/Notification", shown);

        popups.ShowIAPShop(IAPType.Gem);
        Wait(0.5f);
        shown = Show();
        // The gem shop lists six packs, rows0 to rows5, and leaves the starter pack out.
        Assert.Contains("Shop/rows0: PACK01: 75 gems", shown);
        Assert.Contains("Shop/rows5: PACK06: 7500 gems", shown);
        Assert.DoesNotContain("STARTER_PACK", shown);
    }

    [Fact]
    public void OpenShopAskedForAnotherTypeShowsThatTypesPacks()
    {
        PopupManager popups = PopupManager.Instance;
        popups.ShowIAPShop(IAPType.Gem);
        Wait(0.5f);

        // Asking an open shop for another type replaces its rows, here with the starter pack
        // alone.
        popups.ShowIAPShop(IAPType.StarterPack);
        string shown = Show();
        Assert.Contains("Shop/rows0: STARTER_PACK: 150 gems", shown);
        Assert.DoesNotContain("Shop/rows1", shown);

        // ForceShowIAPShop sets ShopType back to Gem, and the gem packs return.
        popups.ForceShowIAPShop(IAPType.Gem);
        Assert.Equal(IAPType.Gem, popups.shop.ShopType);
        Assert.Contains("Shop/rows0: PACK01: 75 gems", Show());
    }

    [Fact]
    public void ScreensPushAboveHideAndPopBackToTheHiddenOne()
    {
        Tap("Garage");
        Wait(0.5f);
        string shown = Show();
        // Garage replaces the main menu. PowerUps then opens above Upgrade, and Upgrade stays
        // shown.
        Assert.Contains("screen Scene/MainMenuManager/Upgrade", shown);
        Assert.DoesNotContain("screen Scene/MainMenuManager/MainMenu", shown);

        Tap("PowerUps");
        Wait(0.5f);
        shown = Show();
        Assert.Contains("screen Scene/MainMenuManager/Upgrade", shown);
        Assert.Contains("screen Scene/MainMenuManager/Pickup", shown);

        Tap("Pickup/Close");
        Wait(0.5f);
        shown = Show();
        Assert.Contains("screen Scene/MainMenuManager/Upgrade", shown);
        Assert.DoesNotContain("screen Scene/MainMenuManager/Pickup", shown);

        // Pop closes Upgrade and brings back the hidden main menu.
        MainMenuManager.Instance.Pop();
        Wait(0.5f);
        shown = Show();
        Assert.DoesNotContain("screen Scene/MainMenuManager/Upgrade", shown);
        Assert.Contains("screen Scene/MainMenuManager/MainMenu", shown);
    }
}
