/*
 * Tests of the saved player profile and the start-up flow, driven through the GameTest harness:
 * Start launches the game, Wait advances time, Find locates objects and Show renders the visible
 * screens as text. Progress tests write values through Profile and call Restart, so the assertions
 * read what the next start loads back. Other tests check the balances, unlocks and settings a
 * fresh profile reports.
 */
using System;
using Xunit;

public class ProfileTests : GameTest
{
    [Fact]
    public void StartGoesFromSplashThroughLoaderFadeToMainMenuWithTopBar()
    {
        Start(1);
        Assert.NotNull(Find<Splash>());
        // One unit in, only the splash is up and the main menu has not been shown yet.
        Assert.DoesNotContain("MainMenu", Show());

        // Five more units in, the splash is gone. The loader's fade image is still active while
        // the menu and the top bar, showing the 100-coin fresh balance, are already listed.
        Wait(5);
        Loading loading = Find<Loading>();
        string shown = Show();
        Assert.Null(Find<Splash>());
        Assert.True(loading.fadeImage.gameObject.activeSelf);
        Assert.Contains("screen Scene/MainMenuManager/MainMenu", shown);
        Assert.Contains("screen Managers/PopupManager/TopBar", shown);
        Assert.Contains("TopBar/txtCoin: 100", shown);

        Wait(3);
        Assert.False(loading.fadeImage.gameObject.activeSelf);
        // The dissolve is compared to one decimal place, so any location from 0.95 up to 1.05
        // passes.
        Assert.Equal(1f, loading.dissolve.location, 1);
    }

    [Fact]
    public void ProgressIsSavedAndLoadedAgainAtTheNextStart()
    {
        DateTime joined = Profile.JoinTime;
        Profile.Coin = 1234;
        Profile.Gem = 56;
        Profile.Energy = 3;
        Profile.DoUpgradeMainGun(VehicleType.Car1, 4);
        Profile.DoUpgradeSideGun(VehicleType.Car1, 2);
        Profile.DoBuyColor(VehicleType.Car1, VehicleColor.Red);
        Profile.DoUpgradePowerups(PowerupType.Magnet);
        Profile.DoUpgradePowerups(PowerupType.Magnet);
        Profile.Sound = false;
        Profile.HighScore = 777;

        Restart();

        Assert.Equal(1234, Profile.Coin);
        Assert.Equal(56, Profile.Gem);
        Assert.Equal(3, Profile.Energy);
        UpgradeData car = Profile.GetUpgradeData(VehicleType.Car1);
        Assert.Equal(4, car.mainGun);
        Assert.Equal(2, car.sideGun);
        // The turret gun was never upgraded, so it keeps -1, the value a fresh car has for
        // unbought guns.
        Assert.Equal(-1, car.turretGun);
        Assert.True(Profile.IsUnlockedColor(VehicleType.Car1, VehicleColor.Red));
        Assert.Equal(2, Profile.GetPowerupsLevel(PowerupType.Magnet));
        Assert.False(Profile.Sound);
        Assert.Equal(777, Profile.HighScore);
        // Default DateTime.ToString output stops at whole seconds, so the join time must survive
        // the restart only to the second.
        Assert.Equal(joined.ToString(), Profile.JoinTime.ToString());
    }

    [Fact]
    public void FreshInstallStartsWithDefaultBalancesFirstCarAndSettingsOn()
    {
        Assert.Equal(10, Profile.Energy);
        Assert.Equal(100, Profile.Coin);
        Assert.Equal(10, Profile.Gem);
        Assert.Equal(0, Profile.CurrentVehicle);
        Assert.Equal(0, Profile.CurrentStage);
        UpgradeData car = Profile.GetCurrentVehicleUpgradeData();
        // Main gun and armor start at level 0, while side and turret guns start at -1.
        Assert.Equal(new[] { 0, 0, -1, -1 }, new[] { car.mainGun, car.armor, car.sideGun, car.turretGun });
        Assert.True(Profile.IsUnlockedVehicle(VehicleType.Car1));
        Assert.False(Profile.IsUnlockedVehicle(VehicleType.Car2));
        Assert.True(Profile.IsUnlockedColor(VehicleType.Car1, VehicleColor.Blue));
        Assert.False(Profile.IsUnlockedColor(VehicleType.Car1, VehicleColor.Gray));
        Assert.Equal(new int[5], Profile.PowerupLevel);
        Assert.True(Profile.Music);
        Assert.True(Profile.Sound);
        Assert.True(Profile.FirstLaunched);
        Assert.Equal(0, Profile.DayFromInstall);
    }

    [Fact]
    public void StageFlagsResetAtTheNextStartAndAStagePastTheLastReadsAsTheLast()
    {
        Profile.ClearStage = true;
        Profile.ClaimedStage = true;
        Profile.CurrentStage = 9;
        // Writing 9 reads back as 5, so the stage value is capped at 5.
        Assert.Equal(5, Profile.CurrentStage);

        Restart();

        Assert.False(Profile.ClearStage);
        Assert.False(Profile.ClaimedStage);
        // The capped value, not the 9 that was written, is what reads back after the restart.
        Assert.Equal(5, Profile.CurrentStage);
    }
}
