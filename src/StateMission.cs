/// <summary>
/// Mission state, where Normal is zero, Active one and DelayTime two.
/// </summary>
internal enum StateMission
{
    Normal,
    Active,
    DelayTime
}
