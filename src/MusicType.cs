/// <summary>
/// Music categories, where Menu is zero and Music is one.
/// </summary>
public enum MusicType
{
    Menu,
    Music
}
