/*
 * An Obstacle variant with a main mesh and two warning-ray meshes, all textured from the current
 * stage. Passing it plays a sound and feeds the pass-obstacle mission counters.
 */
using UnityEngine;

public class RoadHazard : Obstacle
{
    public MeshRenderer mainMesh, rayMesh1, rayMesh2;

    public override void Init (Vector3 pos)
    {
        base.Init (pos);
        // Die deactivates the main mesh, so Init turns it back on.
        mainMesh.gameObject.SetActive (true);
        mainMesh.material.mainTexture = Singleton<ResourcesManager>.Instance.CurrentStageTexture.obstacleMain;
        rayMesh1.material.mainTexture = Singleton<ResourcesManager>.Instance.CurrentStageTexture.obstacleWarning;
        rayMesh2.material.mainTexture = Singleton<ResourcesManager>.Instance.CurrentStageTexture.obstacleWarning;
    }

    protected override void OnPlayerPassed ()
    {
        base.OnPlayerPassed ();
        Singleton<SoundManager>.Instance.PlayOneShot (SoundType.PassRoadObstacle);

        // SmartIncrease only counts when a current daily mission uses that property, so both
        // counters are tried and unused ones are ignored.
        Singleton<DailyMissionManager>.Instance.SmartIncrease(PropertyDailyType.PassObstacle);
        Singleton<DailyMissionManager>.Instance.SmartIncrease(PropertyDailyType.PassObstacleOneRace);
    }

    public override void Die ()
    {
        mainMesh.gameObject.SetActive (false);
        SpawnExplosion (mainMesh.transform.position);
    }
}
