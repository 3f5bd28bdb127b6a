/// <summary>
/// App-wide state shared between scenes.
/// </summary>
public static class AppManager
{
    /// <summary>
    /// Whether the last game over beat the high score.
    /// </summary>
    public static bool hasHighscore;
}
