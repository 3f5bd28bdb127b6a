using UnityEngine;

/// <summary>
/// The menu scene's backgrounds, one a screen that has its own.
/// </summary>
public class UIBackground : Singleton<UIBackground>
{
    public enum Type
    {
        UpgradeCar
    }

    /// <summary>
    /// Indexed by Type.
    /// </summary>
    public GameObject[] backgrounds;

    public void SetBackgroundVisible(Type type, bool visible = true)
    {
        backgrounds[(int)type].SetActive(visible);
    }
}
