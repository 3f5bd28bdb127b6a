using System;
using UnityEngine;

/// <summary>
/// The art the scripts ask for by kind and level. Lists by level answer their last entry for
/// any higher level and their first for any lower one.
/// </summary>
public class ResourcesManager : Singleton<ResourcesManager>
{
    [Serializable]
    public class StageTexture
    {
        public Sprite gate;
        public Texture obstacleMain;
        public Texture obstacleWarning;
    }

    /// <summary>
    /// Sprites by level (Unity stores no arrays of arrays).
    /// </summary>
    [Serializable]
    public class LevelSprites
    {
        public Sprite[] sprites;
    }

    [Header("Garage")]
    public Sprite[] colorsButton;
    public Sprite mainGunSprite;
    public Sprite sideGunSprite;
    public Sprite turretGunSprite;
    /// <summary>
    /// Indexed by BulletType.
    /// </summary>
    public LevelSprites[] bulletTextures;
    /// <summary>
    /// Indexed by VehicleType.
    /// </summary>
    public LevelSprites[] vehicleArmorTextures;
    /// <summary>
    /// Indexed by VehicleType.
    /// </summary>
    public GameObject[] prefabVehicles;

    [Header("Game")]
    public StageTexture[] stageTextures;
    public Sprite[] spriteWarnings;

    public StageTexture CurrentStageTexture
    {
        get { return stageTextures[Profile.Instance.CurrentStage]; }
    }

    public Sprite GetBulletTexture(BulletType type, int level)
    {
        return ByLevel(bulletTextures[(int)type], level);
    }

    public Sprite GetVehicleArmorTexture(VehicleType type, int level)
    {
        return ByLevel(vehicleArmorTextures[(int)type], level);
    }

    private static Sprite ByLevel(LevelSprites list, int level)
    {
        return list.sprites[Mathf.Clamp(level, 0, list.sprites.Length - 1)];
    }
}
