using System;
using UnityEngine;

/// <summary>
/// Tuning values of a run: the pickups' drop weights and the gem cost of each revive.
/// </summary>
[Serializable]
public class GameVariables
{
    [Serializable]
    public class PickupRatio
    {
        public PickupType type;
        public int ratio;
    }

    [Serializable]
    public class Level
    {
    }

    [Serializable]
    public class Tutorial
    {
    }

    public PickupRatio[] pickupsRatio;

    /// <summary>
    /// Gems for the first, second, ... revive of a run; later revives cost the last entry.
    /// </summary>
    public int[] costRevive;

    [SerializeField]
    private Level m_LevelConfig = new Level();
    [SerializeField]
    private Tutorial m_TutorialConfig = new Tutorial();

    private int m_TotalRatio;

    public Level LevelConfig
    {
        get { return m_LevelConfig; }
    }

    public Tutorial TutorialConfig
    {
        get { return m_TutorialConfig; }
    }

    public void InitPickupsRatio()
    {
        m_TotalRatio = 0;
        for (int i = 0; i < pickupsRatio.Length; i++)
        {
            m_TotalRatio += pickupsRatio[i].ratio;
        }
    }

    /// <summary>
    /// Draws a pickup with a chance of its ratio over the sum of all ratios; needs
    /// InitPickupsRatio first.
    /// </summary>
    public PickupType RandomPickup()
    {
        int r = UnityEngine.Random.Range(0, m_TotalRatio);
        for (int i = 0; i < pickupsRatio.Length; i++)
        {
            if (r < pickupsRatio[i].ratio)
            {
                return pickupsRatio[i].type;
            }
            r -= pickupsRatio[i].ratio;
        }
        return pickupsRatio[pickupsRatio.Length - 1].type;
    }

    public int GetCostRevive(int num)
    {
        return costRevive[Mathf.Min(num, costRevive.Length - 1)];
    }
}
