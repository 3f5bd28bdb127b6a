/// <summary>
/// Screen kinds, where MainMenu is zero and Settings is one.
/// </summary>
public enum ScreenType
{
    MainMenu,
    Settings,
}
