/*
 * Tallies a run's distance, enemy score, coins and gems, and derives the total score and what is
 * left before the boss. It starts listening for OnPickupCollected on awake, and each collected
 * pickup applies its effect, plays its sound and advances the daily mission properties it counts
 * for. Power-ups take their time and value from their data at the level the profile bought.
 * GameManager.Init calls ResetStats to zero the tallies at the start of each run.
 */
using DemoObserver;
using UnityEngine;

/// <summary>
/// The run's distance, scores and collected currencies; applies the pickups the player collects.
/// </summary>
public class PlayerStats : Singleton<PlayerStats>
{
    [Header("Coins per pickup")]
    public int coinValue = 1;
    public int coinBigValue = 5;

    public float distanceTravelled;
    public int enemiesScore;
    public int coinsCollected;
    public int gemsCollected;

    public int TotalScore
    {
        // The multiplier scales the whole sum, distance driven before a score pickup included, so
        // the total jumps when one starts or ends. Example: distance 120.4 plus 30 enemy score at
        // multiplier 2 gives 300.8, cut to 300.
        get { return (int)((distanceTravelled + enemiesScore) * Player.Instance.ScoreMultiplier); }
    }

    /// <summary>
    /// The current stage's boss score less the total score, not below 0.
    /// </summary>
    public int ScoreToBoss
    {
        // Example: boss score 1000 and total 1040 give 0, which GameManager takes as the boss
        // showing up.
        get { return Mathf.Max(DataManager.Instance.CurrentStageInfo().bossScore - TotalScore, 0); }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        // The parameter must be a boxed PickupType; any other posted value makes the cast throw.
        this.RegisterListener(EventID.OnPickupCollected, (param) => OnPickupCollected((PickupType)param));
    }

    public void ResetStats()
    {
        distanceTravelled = 0f;
        enemiesScore = 0;
        coinsCollected = 0;
        gemsCollected = 0;
    }

    void OnPickupCollected(PickupType type)
    {
        DailyMissionManager missions = DailyMissionManager.Instance;
        SoundManager sound = SoundManager.Instance;
        Player player = Player.Instance;
        float time, value;

        switch (type)
        {
            case PickupType.Coin:
            case PickupType.CoinBig:
                int coins = type == PickupType.Coin ? coinValue : coinBigValue;
                coinsCollected += coins;
                missions.SmartAddValue(PropertyDailyType.CollectCoin, coins);
                missions.SmartAddValue(PropertyDailyType.CollectCoinOneRace, coins);
                sound.PlayOneShot(SoundType.CollectCoin);
                // Coins, gems and PizzaCake return here and so skip the power-up counters at the
                // end; the power-up cases break to reach them.
                return;
            case PickupType.Gem:
                gemsCollected++;
                // The gem goes into the profile at once, not at the end of the run.
                Profile.Instance.Gem += 1;
                missions.SmartIncrease(PropertyDailyType.CollectGem);
                missions.SmartIncrease(PropertyDailyType.CollectGemOneRace);
                sound.PlayOneShot(SoundType.CollectGem);
                return;
            case PickupType.PizzaCake:
                sound.PlayOneShot(SoundType.CollectPizza);
                return;
            case PickupType.Magnet:
                GetPowerup(PowerupType.Magnet, out time, out value);
                player.Magnetise(time, value);
                sound.PlayOneShot(SoundType.PickupMagnet);
                break;
            case PickupType.Immortal:
                GetPowerup(PowerupType.Immortal, out time, out value);
                player.SetImmortal(time);
                sound.PlayOneShot(SoundType.PickupImmortal);
                break;
            case PickupType.Health:
                GetPowerup(PowerupType.Health, out time, out value);
                // Health uses only the value, as a fraction of max HP; its time is ignored.
                player.Heal(value);
                sound.PlayOneShot(SoundType.PickupEXP);
                break;
            case PickupType.DoubleShoot:
                // The player's guns are not in this code: the pickup only counts.
                sound.PlayOneShot(SoundType.PickupGun);
                break;
            // Any pickup type not named above lands here too.
            default:
                // ScoreX2 to ScoreX5 multiply the score by 2 to 5 for the ScoreUp time.
                GetPowerup(PowerupType.ScoreUp, out time, out value);
                // The multiplier is 2 plus the type's distance from ScoreX2 in PickupType, so a
                // type two places after it gives 4; reordering that enum changes the bonus.
                player.SetScoreBonus(2 + (type - PickupType.ScoreX2), time);
                sound.PlayOneShot(SoundType.PickupScore);
                break;
        }
        // Both the lifetime and the one-race counter go up by one for every power-up, DoubleShoot
        // included.
        missions.SmartIncrease(PropertyDailyType.CollectPowerUp);
        missions.SmartIncrease(PropertyDailyType.CollectPowerUpOneRace);
    }

    /// <summary>
    /// A power-up's time and value at the level the profile bought.
    /// </summary>
    void GetPowerup(PowerupType type, out float time, out float value)
    {
        PowerupData data = DataManager.Instance.GetPowerupData(type);
        int level = Profile.Instance.GetPowerupsLevel(type);
        // Example: time base 5, 1.5 per level, level 2 gives 8 seconds; level 0 gives the base
        // values.
        time = data.timeBase + data.timIncreasePerLevel * level;
        value = data.valueBase + data.valueIncreasePerLevel * level;
    }
}
