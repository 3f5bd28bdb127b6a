/// <summary>
/// Tracked daily statistics, many in total and per-race pairs, numbered from zero. The trailing
/// Count equals the twenty-three members before it, so inserting a member shifts every later value.
/// </summary>
public enum PropertyDailyType
{
    KillEnemy,
    KillEnemyOneRace,
    Revive,
    ColliderEnemy,
    ColliderEnemyOneRace,
    BeatHighScore,
    AvoidRocket,
    AvoidRocketOneRace,
    PassObstacle,
    PassObstacleOneRace,
    DestroyChopper,
    DestroyChopperOneRace,
    CollectCoin,
    CollectCoinOneRace,
    CollectGem,
    CollectGemOneRace,
    CollectPowerUp,
    CollectPowerUpOneRace,
    AliveOneRace,
    SpendLeftLaneOneRace,
    SpendRightLaneOneRace,
    GameCount,
    Job,
    Count,
}
