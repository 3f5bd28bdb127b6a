/// <summary>
/// Sound categories in numbered blocks: UI sounds 0 to 16, pickups and hazards 30 to 42, player
/// sounds 50 to 53, bullets 60 and 61. An added member only shifts the values after it up to the
/// next explicit number.
/// </summary>
public enum SoundType
{
    UIClick,
    UIFadeIn,
    UIFadeOut,
    UIEnterGarage,
    UIUnlock,
    UIUpgradeWeapon,
    UIUpgradeArmor,
    UIAchievementUnlock,
    UIClaimReward,
    UIGameStart,
    UIBuySucces,
    UIFail,
    UIBuyEnergy,
    UIBuyCoin,
    UIBuyGem,
    UICountdown,
    UIBossWarning,

    CollectCoin = 30,
    CollectGem,
    CollectPizza,
    ExplosionMedium,
    ExplosionFire,
    RocketAlert,
    Rocket,
    PickupGun,
    PickupMagnet,
    PickupImmortal,
    PickupScore,
    PickupEXP,
    PassRoadObstacle,

    PlayerExplosion = 50,
    Revive,
    Nitro,
    PlayerGun,

    BulletImpact = 60,
    BulletEnemy,
}
