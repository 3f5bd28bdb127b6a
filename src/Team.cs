/// <summary>
/// Side of an actor, where Friendly is zero and Enemy is one.
/// </summary>
public enum Team
{
    Friendly,
    Enemy
}
