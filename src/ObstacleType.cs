/// <summary>
/// Obstacle kinds, where RoadObstacle is zero and Rocket is one.
/// </summary>
public enum ObstacleType
{
    RoadObstacle,
    Rocket
}
