using UnityEngine;

/// <summary>
/// Player levels from experience: level 1 starts at 0 and level n at expFactor * (n - 1)^2, so
/// each level needs more experience than the last; levels stop at MAX_PLAYER_LEVEL.
/// </summary>
public class PlayerProgress : Singleton<PlayerProgress>
{
    public int expFactor = 100;

    public int GetLevel(int exp)
    {
        int level = 1;
        while (level < GameConfig.MAX_PLAYER_LEVEL && GetExpAtLevel(level + 1) <= exp)
        {
            level++;
        }
        return level;
    }

    public int GetExpAtLevel(int level)
    {
        return expFactor * (level - 1) * (level - 1);
    }
}
