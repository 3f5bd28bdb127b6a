/*
 * Tests of the analytics, Facebook and data-lookup services, each read through lists that record
 * what was sent. FBAnalytics.Events, GameAnalytics.Events and FB.Requests are compared after taps
 * on menu buttons, so both the order and the count of calls are checked. The remaining tests call
 * DataManager and GameConfig directly to check pack gem amounts, the reward gate, random rewards
 * and weapon damage.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GameAnalyticsSDK;
using Xunit;

public class ServicesTests : GameTest
{
    [Fact]
    public void GarageVisitsTrackTheScreenEachTimeAndTheTutorialStepOnce()
    {
        Tap("Garage");
        Wait(1);
        Tap("Upgrade/Back");
        Wait(1);
        Tap("Garage");
        Wait(1);
        // Two garage visits log the upgrade screen twice, but the tutorial step is reported only
        // once and the step stays at 2.
        Assert.Equal(2, FBAnalytics.Events.Count(e => e == "Screen Upgrade Upgrade"));
        Assert.Equal(new[] { "progression Complete:Tutorial:Step2" }, GameAnalytics.Events.Where(e => e.StartsWith("progression")));
        Assert.Equal(2, Profile.TutorialStep);
    }

    [Fact]
    public void FacebookLogsInSharesTheLinkAndPostsTheScreenshot()
    {
        bool loggedIn = false;
        FacebookManager.onLoginSuccess = () => loggedIn = true;
        Tap("Login");
        Assert.True(loggedIn);
        Assert.Equal(AccessToken.CurrentAccessToken.TokenString, FacebookManager.Instance.accessToken);
        // Requests are recorded in order, so index 0 is the login, 1 the share and 2 the photo
        // post.
        Assert.Equal("login local-user public_profile,email", FB.Requests[0]);

        Tap("Share");
        Assert.StartsWith("share https://play.google.com/store/apps/details?id=", FB.Requests[1]);
        Tap("Screenshot");
        Wait(0.1f);
        Assert.Equal(3, FB.Requests.Count);
        Assert.Equal("api POST me/photos", FB.Requests[2]);
    }

    [Theory]
    [InlineData("Share", "share https://play.google.com")]
    [InlineData("Screenshot", "api POST me/photos")]
    public void SharingWithoutASessionLogsInFirstThenPosts(string button, string posted)
    {
        Tap(button);
        Wait(0.1f);
        Assert.Equal(2, FB.Requests.Count);
        // With no session, the post is preceded by a login that also asks for user_friends, so
        // exactly two requests are made.
        Assert.StartsWith("login local-user public_profile,email,user_friends", FB.Requests[0]);
        Assert.StartsWith(posted, FB.Requests[1]);
    }

    [Fact]
    public void CallsWithNoCallerAnswerWhatTheDataSays()
    {
        Assert.Equal(450, GameConfig.GetIAPGemReceive("PACK03"));
        Assert.Equal(150, GameConfig.GetIAPGemReceive("STARTER_PACK"));

        DataManager data = DataManager.Instance;
        DataManager.rewardsShowCount = 1;
        Assert.False(data.CanShowRewards());
        // At a count of 1 the gate refuses and the count stays 1. At 4 it allows and resets the
        // count to 0.
        Assert.Equal(1, DataManager.rewardsShowCount);
        DataManager.rewardsShowCount = 4;
        Assert.True(data.CanShowRewards());
        Assert.Equal(0, DataManager.rewardsShowCount);

        HashSet<Rewards> drawn = new HashSet<Rewards>();
        for (int i = 0; i < 100; i++)
        {
            drawn.Add(data.GetRandomRewards());
        }
        // 100 draws must hit every entry in rewards and nothing outside it.
        Assert.Equal(data.rewards.ToHashSet(), drawn);

        Profile.DoUpgradeArmor(VehicleType.Car1, 3);
        WeaponDamage damage = data.GetWeaponDamage(Profile.GetCurrentVehicleUpgradeData());
        Assert.Equal(10f, damage.mainGun, 3);
        // After three armor upgrades the current car reports 190 armor, while the main gun at
        // level 0 stays at 10.
        Assert.Equal(190f, damage.armor, 3);
    }

    [Fact]
    public void UnknownPackGivesTheFirstPacksGems()
    {
        // A pack id missing from the table still yields 75 gems rather than zero.
        Assert.Equal(75, GameConfig.GetIAPGemReceive("PACK99"));
    }
}
