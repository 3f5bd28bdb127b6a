/*
 * Drives the garage screens by tapping from the main menu. It checks the balances, unlocks and
 * upgrade levels in Profile, the car preview, and the analytics events. A fresh profile holds 100
 * coins and 10 gems, and the prices here are traced against those amounts. Two tests call
 * DataManager directly to pin down the upgrade limits and how weapon damage grows with level.
 */
using GameAnalyticsSDK;
using Xunit;

public class GarageTests : GameTest
{
    private static void OpenGarage()
    {
        Tap("Garage");
        Wait(1);
    }

    [Fact]
    public void GarageShowsTheCarUnlocksTheSideGunWithGemsAndUpgradesTheMainGunWithCoins()
    {
        OpenGarage();
        Vehicle car = Find<Vehicle>();
        Assert.Equal(VehicleType.Car1, car.type);
        Assert.Same(car.colorSprites[0], car.body.sprite);
        // On a fresh profile the side gun is locked, so its model is hidden and its list entry
        // carries a notification.
        Assert.False(car.weapons[(int)WeaponType.SideGun].activeSelf);
        string shown = Show();
        // levelObjs0 is shown and levelObjs1 is not, which means the main gun is at level 0.
        Assert.Contains("WeaponList/MainGun/levelObjs0", shown);
        Assert.DoesNotContain("WeaponList/MainGun/levelObjs1", shown);
        Assert.Contains("WeaponList/SideGun/notification", shown);
        Assert.DoesNotContain("WeaponList/TurretGun/notification", shown);

        Tap("WeaponList/SideGun");
        Wait(0.5f);
        shown = Show();
        Assert.Contains("WeaponDetail/txtWeaponName: Side gun", shown);
        Assert.Contains("WeaponDetail/txtPrice: 10", shown);
        Assert.Contains("WeaponDetail/gemIcon", shown);
        Tap("WeaponDetail/Buy");
        // The 10-gem unlock used all 10 gems. After it the side gun's model appears and the shown
        // price moves to 80.
        Assert.Equal(0, Profile.Gem);
        Assert.Equal(0, Profile.GetCurrentVehicleUpgradeData().sideGun);
        Assert.True(car.weapons[(int)WeaponType.SideGun].activeSelf);
        Assert.Contains("WeaponDetail/txtPrice: 80", Show());

        Tap("WeaponDetail/Close");
        Wait(0.5f);
        Tap("WeaponList/MainGun");
        Wait(0.5f);
        Tap("WeaponDetail/Buy");
        // The first main-gun step costs 50 of the 100 coins. The second step costs more than the
        // 50 left, so the level stays 1 and the no-coins notice shows.
        Assert.Equal(50, Profile.Coin);
        Assert.Equal(1, Profile.GetCurrentVehicleUpgradeData().mainGun);
        Assert.Contains("design Upgrade:Vehicle_0:MainGun:1", GameAnalytics.Events);
        Tap("WeaponDetail/Buy");
        Wait(0.5f);
        Assert.Equal(50, Profile.Coin);
        Assert.Equal(1, Profile.GetCurrentVehicleUpgradeData().mainGun);
        Assert.Contains("Notification/txtDescription: Not enough coins!", Show());
    }

    [Fact]
    public void ChosenColourIsPreviewedAndALockedOneCostsTenGems()
    {
        OpenGarage();
        Tap("Colors");
        Wait(0.5f);
        Vehicle car = Find<Vehicle>();
        Tap("ColorBoard/Red");
        // Tapping a colour only previews it on the body sprite. CurrentColor changes only after
        // Buy.
        Assert.Same(car.colorSprites[(int)VehicleColor.Red], car.body.sprite);
        Assert.Equal(0, Profile.CurrentColor);

        Tap("ColorBoard/Buy");
        Assert.Equal(0, Profile.Gem);
        Assert.True(Profile.IsUnlockedColor(VehicleType.Car1, VehicleColor.Red));
        Assert.Equal((int)VehicleColor.Red, Profile.CurrentColor);
        // Once Red is unlocked the Buy button is no longer active, so Commands.Tap returns false.
        Assert.False(Commands.Tap("ColorBoard/Buy"));
        Assert.Contains("design Unlock:Vehicle_0:Red", GameAnalytics.Events);

        Tap("ColorBoard/Green");
        Tap("ColorBoard/Buy");
        Wait(0.5f);
        Assert.False(Profile.IsUnlockedColor(VehicleType.Car1, VehicleColor.Green));
        Assert.Equal((int)VehicleColor.Red, Profile.CurrentColor);
        Assert.Contains("Notification/txtDescription: Not enough gems!", Show());
    }

    [Fact]
    public void ColourBoardLeftOpenIsOffScreenOnReturnAndBuysForTheCarChosenSince()
    {
        Profile.Coin = 600;
        OpenGarage();
        Tap("Colors");
        Wait(0.5f);
        Tap("ColorBoard/Orange");
        Tap("Upgrade/CarShop");
        Wait(0.5f);
        Tap("CarShop/Car2");
        Tap("CarShop/Back");
        Wait(1);
        Upgrade garage = Find<Upgrade>();
        // After coming back from the car shop, the weapon list is at x = 0 and the colour board is
        // off screen at x = -300, even though it was left open.
        Assert.Equal(0f, garage.rectWeaponList.anchoredPosition.x);
        Assert.Equal(-300f, garage.rectColorBoard.anchoredPosition.x);

        Tap("Colors");
        Wait(0.5f);
        Tap("ColorBoard/Buy");
        // Orange was picked while Car1 was shown, yet the unlock goes to Car2, the car chosen in
        // the shop since.
        Assert.True(Profile.IsUnlockedColor(VehicleType.Car2, VehicleColor.Orange));
        Assert.False(Profile.IsUnlockedColor(VehicleType.Car1, VehicleColor.Orange));
    }

    [Fact]
    public void CarShopChoosesUnlockedCarsAndUnlocksLockedOnesForCoins()
    {
        Profile.Coin = 600;
        OpenGarage();
        Tap("Upgrade/CarShop");
        Wait(0.5f);
        Assert.Contains("CarShop/rows1: Car 2: 500 coins", Show());

        Tap("CarShop/Car2");
        // 600 coins less the 500 price leaves 100, which is too few for Car3. Switching back to
        // the already unlocked Car1 costs nothing.
        Assert.Equal(100, Profile.Coin);
        Assert.Equal(1, Profile.CurrentVehicle);
        string shown = Show();
        Assert.Contains("CarShop/rows0: Car 1: unlocked", shown);
        Assert.Contains("CarShop/rows1: Car 2: chosen", shown);

        Tap("CarShop/Car3");
        Wait(0.5f);
        Assert.Equal(100, Profile.Coin);
        Assert.False(Profile.IsUnlockedVehicle(VehicleType.Car3));
        Assert.Contains("Notification/txtDescription: Not enough coins!", Show());

        Tap("CarShop/Car1");
        Assert.Equal(0, Profile.CurrentVehicle);
        Assert.Equal(100, Profile.Coin);

        // After Restart both the Car2 unlock and the choice of Car1 are kept.
        Restart();
        Assert.True(Profile.IsUnlockedVehicle(VehicleType.Car2));
        Assert.Equal(0, Profile.CurrentVehicle);
    }

    [Fact]
    public void PowerUpsAreUpgradedWithCoinsUpToTheMaximum()
    {
        OpenGarage();
        Tap("PowerUps");
        Wait(1);
        Assert.Contains("Pickup/Magnet/txtPrice: 100", Show());
        Tap("Pickup/Magnet/Upgrade");
        // The magnet's first step costs all 100 coins, and the next price shown is 150.
        Assert.Equal(0, Profile.Coin);
        Assert.Equal(1, Profile.GetPowerupsLevel(PowerupType.Magnet));
        Assert.Contains("Pickup/Magnet/txtPrice: 150", Show());
        Assert.Contains("UpgradePowerup Magnet 1", FBAnalytics.Events);

        Tap("Pickup/Magnet/Upgrade");
        Wait(0.5f);
        Assert.Equal(1, Profile.GetPowerupsLevel(PowerupType.Magnet));
        Assert.Contains("Notification/txtDescription: Not enough coins!", Show());

        Profile.Coin = 5000;
        // This jumps the magnet to level 8. The step to 9 costs 5000 − 4000 = 1000 coins, and at 9
        // the Upgrade button is no longer active.
        Profile.RestorePowerupLevel(new[] { 8, 0, 0, 0, 0 });
        Tap("Pickup/Magnet/Upgrade");
        Assert.Equal(9, Profile.GetPowerupsLevel(PowerupType.Magnet));
        Assert.Equal(4000, Profile.Coin);
        Assert.False(Commands.Tap("Pickup/Magnet/Upgrade"));
    }

    [Fact]
    public void WeaponUpgradesStopAtTheMaximumAndUnlocksNeedTheGemPrice()
    {
        DataManager data = DataManager.Instance;
        Profile.Coin = 100000;
        Profile.Gem = 14;
        Profile.DoUpgradeMainGun(VehicleType.Car1, 8);
        // The main gun can still go up at level 8 but not at 9, so 9 is its top level here.
        Assert.True(data.CanUpgradeWeapon(WeaponType.MainGun));
        Profile.DoUpgradeMainGun(VehicleType.Car1, 9);
        Assert.False(data.CanUpgradeWeapon(WeaponType.MainGun));
        Assert.True(data.CanUpgradeWeapon(WeaponType.SideGun));
        Assert.False(data.CanUpgradeWeapon(WeaponType.TurretGun));

        // With no coins, the no-argument overload still returns true with 14 gems but false with
        // 9, which is below the side gun's 10-gem unlock.
        Profile.Coin = 0;
        Assert.True(data.CanUpgradeWeapon());
        Profile.Gem = 9;
        Assert.False(data.CanUpgradeWeapon());

        OpenGarage();
        Tap("WeaponList/MainGun");
        Wait(0.5f);
        Assert.Contains("WeaponDetail/levelObjs9", Show());
        Assert.False(Commands.Tap("WeaponDetail/Buy"));
    }

    /// <summary>
    /// Levels outside 0..10 are held at the ends: the main gun at -1 gives 10 and the turret gun at
    /// 12 gives 70. Armor at level 5 gives 250.
    /// </summary>
    [Theory]
    [InlineData(WeaponType.MainGun, -1, 10f)]
    [InlineData(WeaponType.Armor, 5, 250f)]
    [InlineData(WeaponType.TurretGun, 12, 70f)]
    public void WeaponDamageGoesFromMinToMaxOverLevelsZeroToTen(WeaponType type, int level, float damage)
    {
        Assert.Equal(damage, DataManager.Instance.GetWeaponDamage(type, level), 3);
    }

    [Fact]
    public void SideAndTurretGunDamageComesFromTheirOwnData()
    {
        // The main gun at level 10 gives 60 and armor at level 0 gives 100. The side gun at 10
        // (45) and the turret at 0 (12) give values of their own, different from the main gun's.
        UpgradeData levels = new UpgradeData { mainGun = 10, armor = 0, sideGun = 10, turretGun = 0 };
        WeaponDamage damage = DataManager.Instance.GetWeaponDamage(levels);
        Assert.Equal(60f, damage.mainGun, 3);
        Assert.Equal(100f, damage.armor, 3);
        Assert.Equal(45f, damage.sideGun, 3);
        Assert.Equal(12f, damage.turretGun, 3);
    }
}
