// A plain stand-in of the project's wrapper of an online remote-config service.

/// <summary>The configured values; with no service to answer, each is its default.</summary>
public class FBRemoteConfigs : Singleton<FBRemoteConfigs>
{
    /// <summary>Minutes for one energy to come back.</summary>
    public int TimePerEnergy
    {
        get { return GameConfig.TIME_PER_ENERGY; }
    }
}
