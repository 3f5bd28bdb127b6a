/// <summary>
/// Follows the first-session tutorial by the steps the screens reach.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    /// <summary>
    /// The first time a step beyond the saved one is reached, tracks it and saves it; nothing
    /// once the tutorial is finished.
    /// </summary>
    public void CheckTutorial(int step)
    {
        Profile profile = Profile.Instance;
        if (profile.TutorialFinish || step <= profile.TutorialStep)
        {
            return;
        }
        GAManager.Instance.TrackTutorialStep(step);
        profile.TutorialStep = step;
    }
}
