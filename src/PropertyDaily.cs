using System;
using UnityEngine;

/// <summary>
/// Property_Daily store type and value of that type
/// for example type = PlayedGames	&	value = 10
/// </summary>
[Serializable]
public class PropertyDaily
{
    public PropertyDailyType type;     	//key type stats
    public int value;						//value
    public bool inTotal;

    public PropertyDaily (PropertyDailyType type)
    {
        this.type = type;
        value = 0;
        inTotal = true;
    }

    /// <summary>
    /// Gets the save string.
    /// </summary>
    /// <returns>The save string.</returns>
    public string GetSaveString ()
    {
        return DailyMissionManager.KEY_PREFIX_PROPERTY + type.ToString ();
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <returns>The value.</returns>
    public int GetValue ()
    {
        return value;
    }

    /// <summary>
    /// Gets the save value.
    /// </summary>
    /// <returns>The save value.</returns>
    public int GetSaveValue ()
    {
        return PlayerPrefs.GetInt (GetSaveString ());
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">Value.</param>
    public void SetValue (int value)
    {
        // neu gia tri set cho daily lon hon gia tri hien tai thi set, mac dinh la neu 
        // thang set iu max cung ko set
        if (this.value > value) {
            return;
        }
        this.value = value;
        // Only running totals are written to PlayerPrefs; per-race values live in memory.
        if (inTotal) {
            SaveValue ();
        }
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    public void Reset ()
    {
        value = 0;
        if (inTotal) {
            SaveValue ();
        }
    }

    /// <summary>
    /// Adds the value.
    /// </summary>
    /// <param name="add">Add.</param>
    public void AddValue (int add)
    {
        value += add;
        if (inTotal) {
            SaveValue ();
        }
    }

    /// <summary>
    /// Saves the value.
    /// </summary>
    public void SaveValue ()
    {
        PlayerPrefs.SetInt (GetSaveString (), value);
    }

    /// <summary>
    /// Loads the value.
    /// </summary>
    public void LoadValue ()
    {
        // Totals reload from storage, while per-race properties restart at zero each load.
        if (inTotal) {
            // Goes through SetValue, so a stored value lower than the in-memory one does not
            // overwrite it.
            SetValue (GetSaveValue ());
        } else {
            Reset ();
        }
    }
}
