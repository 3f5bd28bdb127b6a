/*
 * A serializable record holding a level number, a completion flag and an array of ConditionDaily
 * objectives.
 */
using System;

[Serializable]
public class Goal
{
    public int level;			//level 0, 1, 2...
    public bool completed;
    public ConditionDaily[] conditions;		//conditions objective, this will be fixed in 3 conditions in game/mission

    public Goal (int level)
    {
        this.level = level;
        this.completed = false;
        // This constructor gives three default slots for the caller to fill.
        conditions = new ConditionDaily[3];
    }

    public Goal (int level, ConditionDaily[] cds)
    {
        this.level = level;
        completed = false;
        // Each element is copied into a new array, so replacing entries in the caller's array
        // later leaves this goal unchanged.
        conditions = new ConditionDaily[cds.Length];
        for (int i = 0; i < cds.Length; i++) {
            conditions [i] = cds [i];
        }
    }

    public void SetValue (bool completed)
    {
        this.completed = completed;
    }
}
