/// <summary>
/// Stage state, where Unlock is zero, Passed one and Locked two.
/// </summary>
public enum StageStatus
{
    Unlock,
    Passed,
    Locked
}
