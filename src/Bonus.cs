/*
 * Carries a claimed reward: the world position its fly-in effect starts from, and the coin, gem
 * and energy amounts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bonus
{
    public int coin;
    public int gem;
    public int energy;
    public Vector3 startPos;
    public Bonus(Vector3 startPos,int coin, int gem, int energy)
    {
        this.coin = coin;
        this.gem = gem;
        this.energy = energy;
        this.startPos = startPos;
    }
}
