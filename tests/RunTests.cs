/*
 * End-to-end tests of a run, from tapping Play through crashes, revives, stage clears and the
 * game-over payout, plus the weighted pickup draw. Each test advances time with Wait and checks
 * the scene, the HUD text from Show, PlayerStats and the saved Profile. The helpers Spawned and
 * Drop reach into ObjectFactory and GameManager, so pickups and rockets can be placed next to the
 * car without waiting for the road to produce them.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    private static bool Spawned(string name)
    {
        // Passing true also visits inactive children, so a pooled object that was spawned and has
        // since been deactivated still counts as spawned. Names must match exactly.
        foreach (Transform child in ObjectFactory.Instance.GetComponentsInChildren<Transform>(true))
        {
            if (child.name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Puts a pickup on the road as the game's spawns and drops do.
    /// </summary>
    private static Pickup Drop(string name, Vector3 position)
    {
        Pickup pickup = (Pickup)ObjectFactory.SpawnEntity(name);
        pickup.Init(position);
        // Registering the pickup with GameManager puts it in Items, which later assertions
        // inspect.
        GameManager.Instance.AddItem(pickup);
        return pickup;
    }

    [Fact]
    public void RunWaitsForTapThenTheRoadComesRocketsWarnThenFlyAndTheHudFollows()
    {
        Tap("Play");
        Wait(4);
        Assert.Contains("screen Scene/UIGame/DailyMission", Show());
        Assert.Equal(0f, PlayerStats.Instance.distanceTravelled);

        Tap("TapToPlay");
        Rocket rocket = null;
        // Polls in 0.1-unit steps for at most 300 steps, about 30 units, until the first rocket
        // appears.
        for (int i = 0; i < 300 && rocket == null; i++)
        {
            Wait(0.1f);
            rocket = Find<Rocket>();
        }
        float y = rocket.transform.position.y;
        Assert.True(rocket.warning.gameObject.activeSelf);
        Wait(1);
        // For one unit after it appears, the rocket holds its height while the warning shows. Half
        // a unit later the warning is gone and the rocket has moved down.
        Assert.Equal(y, rocket.transform.position.y);
        Wait(0.5f);
        Assert.False(rocket.warning.gameObject.activeSelf);
        Assert.True(rocket.transform.position.y < y);

        Wait(4);
        PlayerStats stats = PlayerStats.Instance;
        Assert.True(stats.distanceTravelled > 100);
        Assert.True(Spawned("RoadHazard") || Spawned("Gate"));
        Assert.True(Spawned("BulletEnemy"));
        Assert.True(Missions.GetProperty(PropertyDailyType.PassObstacleOneRace).GetValue() > 0);
        Assert.True(Player.Instance.HPPercentage < 1f);
        // The HUD shows the score as the frame began.
        GameHUD hud = Find<GameHUD>();
        int score = int.Parse(hud.txtScore.text);
        // The HUD text may therefore be one below the live total, e.g. 241 shown while TotalScore
        // is 242.
        Assert.InRange(score, stats.TotalScore - 1, stats.TotalScore);
        // The boss counter shows the points left to 1500, e.g. a score of 240 shows 1260.
        Assert.Equal(1500 - score, int.Parse(hud.txtBossScore.text));
        Assert.Equal(stats.coinsCollected.ToString(), hud.txtCoin.text);
        Assert.True(hud.imgFillHP.fillAmount < 1f);
    }

    [Fact]
    public void EnemyGunTurnsToTheCarAndFiresAtIt()
    {
        StartRun();
        Commands.Run("key RightArrow");
        Bullet bullet = null;
        // Waits at most 100 steps of 0.1, about 10 units, for the first enemy bullet.
        for (int i = 0; i < 100 && bullet == null; i++)
        {
            Wait(0.1f);
            bullet = Find<Bullet>();
        }
        Vector3 aim = Player.Instance.transform.position - Find<WeaponEnemy>().transform.position;
        Vector3 flight = bullet.transform.rotation * Vector3.down;
        Assert.True(flight.y < 0f);
        // Equal x/y slopes within 0.01 mean the bullet flies along the line from the gun to the
        // car. A slope alone cannot tell the two directions apart, which is why flight.y must also
        // be negative.
        Assert.Equal(aim.x / aim.y, flight.x / flight.y, 0.01f);
    }

    [Fact]
    public void MagnetPullsPickupsInAndAShieldedCarDestroysARocketThatDropsOne()
    {
        StartRun();
        Wait(0.5f);
        Vector3 car = Player.Instance.transform.position;
        // The coin sits 1.7 across and 5 along from the car, and the test expects it collected
        // within one unit once the magnet is picked up.
        Pickup coin = Drop("Coin", car + new Vector3(1.7f, 5f, 0f));
        Drop("Magnet", car);
        Wait(1);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(1, PlayerStats.Instance.coinsCollected);

        Drop("Immortal", car);
        Wait(0.1f);
        Assert.True(Player.Instance.Immortal);
        Entity rocket = ObjectFactory.SpawnEntity("Rocket");
        rocket.Init(car + new Vector3(0f, 0.5f, 0f));
        // The rocket is placed half a unit from the car and checked after a thirtieth of a unit.
        Wait(1f / 30);
        Assert.False(rocket.gameObject.activeSelf);
        Assert.True(Spawned("Explosion"));
        Assert.Equal(1f, Player.Instance.HPPercentage);
        // Destroying the rocket must leave exactly one pickup. Lying at the car, it is collected
        // within 0.1 and Items is empty again.
        Pickup drop = Assert.Single(GameManager.Instance.Items);
        Wait(0.1f);
        Assert.False(drop.gameObject.activeSelf);
        Assert.Empty(GameManager.Instance.Items);
    }

    [Fact]
    public void CrashOffersAReviveThenTheGameOverBoardPaysOutAndGoesHome()
    {
        StartRun();
        Wait(3);
        Player.Instance.OnReceiveDamage(1000, "Rocket");
        Wait(1.5f);
        Assert.Contains("screen Scene/UIGame/Revive", Show());
        Assert.Contains("Revive/txtCost: 5", Show());
        PlayerStats stats = PlayerStats.Instance;
        int score = stats.TotalScore;
        // The expected balance after the payout is the saved coins plus the coins collected during
        // this run.
        int coins = Profile.Coin + stats.coinsCollected;

        Tap("Revive/Skip");
        Wait(3);
        string shown = Show();
        Assert.Contains("screen Scene/UIGame/GameOver", shown);
        Assert.Contains("GameOver/txtTotalScore: " + score, shown);
        Assert.Contains("GameOver/txtLevel: Level 1", shown);
        Assert.Contains("GameOver/NewHighScore/txtNewHighScore: " + score, shown);
        // Experience is the score divided by 10 with integer division, e.g. 437 gives 43.
        Assert.Equal(score / 10, Profile.Exp);
        Assert.Equal(coins, Profile.Coin);
        Assert.Equal(score, Profile.HighScore);
        // This first finished run sends one score to Firebase, logs the FirstScore event and sets
        // the play count to 1.
        Assert.Equal(new[] { score }, FirebaseManager.Scores);
        Assert.Contains("design GamePlay:FirstScore " + score, GameAnalytics.Events);
        Assert.Equal(1, Profile.GamePlayCount);

        Tap("Home");
        Wait(3);
        Assert.Contains("screen Scene/MainMenuManager/MainMenu", Show());
    }

    [Fact]
    public void ReviveCostRisesWithEachReviveOfTheRun()
    {
        StartRun();
        Wait(1);
        Player.Instance.OnReceiveDamage(1000, "Rocket");
        Wait(1.5f);
        Tap("Revive/Revive");
        Wait(0.5f);
        // The first revive costs 5, so the 10-gem balance drops to 5 and play resumes at full
        // health.
        Assert.Equal(5, Profile.Gem);
        Assert.False(GameManager.Instance.IsPause);
        Assert.Equal(1f, Player.Instance.HPPercentage);
        Assert.Contains("design GamePlay:Revive 5", GameAnalytics.Events);

        Wait(3);
        Player.Instance.OnReceiveDamage(1000, "Rocket");
        Wait(1.5f);
        string shown = Show();
        // A second crash in the same run goes straight to game over with no revive offer.
        Assert.DoesNotContain("screen Scene/UIGame/Revive", shown);
        Assert.Contains("screen Scene/UIGame/GameOver", shown);
        Assert.Equal(10, DataManager.Instance.GetCostRevive(1));
        // The cost table grows with the revive index, e.g. index 1 costs 10 and index 9 costs 40.
        Assert.Equal(40, DataManager.Instance.GetCostRevive(9));
    }

    [Fact]
    public void ReachingTheBossScoreClearsTheStageAndPaysItsBonus()
    {
        StartRun();
        Wait(1);
        // Setting the distance to 1500, the boss score the HUD counts down to, triggers the boss
        // warning and puts the player into the Cinematic state.
        PlayerStats.Instance.distanceTravelled = 1500;
        Wait(0.2f);
        Assert.Contains("BossWarning/txtMissionName: Boss ahead!", Show());
        Assert.Equal(Player.State.Cinematic, Player.Instance.CurrState);
        Assert.Contains("design GamePlay:BossVisible:Stage_0 0", GameAnalytics.Events);

        Wait(2);
        // Stage clear runs at a 0.2 time scale, and claiming the reward restores 1.
        Assert.Equal(0.2f, Time.timeScale);
        string shown = Show();
        Assert.Contains("screen Scene/UIGame/StageClear", shown);
        Assert.Contains("StageClear/txtStage: Stage 1 clear", shown);
        Assert.Contains("StageClear/txtCoin: 200", shown);
        int coins = Profile.Coin + PlayerStats.Instance.coinsCollected;
        int energy = Profile.Energy;
        // Coins, energy and play count are captured before the claim, so the increments can be
        // checked after it.
        int games = Profile.GamePlayCount;

        Tap("Claim");
        Wait(2);
        Assert.Equal(coins + 200, Profile.Coin);
        // The claim leaves 12 gems, 2 more than the fresh-install balance of 10. It also adds 200
        // coins and one energy, and moves the stage from 0 to 1.
        Assert.Equal(12, Profile.Gem);
        Assert.Equal(energy + 1, Profile.Energy);
        Assert.Equal(games + 1, Profile.GamePlayCount);
        Assert.Equal(1, Profile.CurrentStage);
        Assert.True(Profile.ClaimedStage);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("design GamePlay:ClearStage:Stage_0 0", GameAnalytics.Events);
        Assert.Contains("screen Scene/UIGame/GameOver", Show());
    }

    [Fact]
    public void PickupsAreDrawnByTheirWeights()
    {
        GameVariables variables = DataManager.Instance.variables;
        Dictionary<PickupType, int> counts = new Dictionary<PickupType, int>();
        for (int i = 0; i < 10000; i++)
        {
            PickupType type = variables.RandomPickup();
            counts[type] = counts.GetValueOrDefault(type) + 1;
        }
        Assert.Equal(12, counts.Count);
        // Over 10000 draws, Coin must land between 38% and 42%. ScoreX5 must land between 0.6% and
        // 1.4%, and all 12 pickup types must appear.
        Assert.InRange(counts[PickupType.Coin], 3800, 4200);
        Assert.InRange(counts[PickupType.ScoreX5], 60, 140);

        GameVariables.PickupRatio never = new GameVariables.PickupRatio { type = PickupType.Coin, ratio = 0 };
        GameVariables.PickupRatio always = new GameVariables.PickupRatio { type = PickupType.Gem, ratio = 3 };
        // A ratio of 0 gives Coin no share, so every one of the 100 draws must be Gem whatever
        // Gem's own ratio is.
        variables = new GameVariables { pickupsRatio = new[] { never, always } };
        variables.InitPickupsRatio();
        for (int i = 0; i < 100; i++)
        {
            Assert.Equal(PickupType.Gem, variables.RandomPickup());
        }
    }
}
