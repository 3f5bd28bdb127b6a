using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a race: owns the game state machine, ticks the world (entities, items, bullets, HUD),
/// moves the player, scores and spawns the road's entities while not paused.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    private static readonly string[] ROAD_ENTITIES = { "RoadHazard", "Gate", "Rocket" };

    [Header("Components")]
    public CameraMovement cameraMovement;
    public WeaponEnemy[] enemyWeapons;

    [Header("Spawn settings")]
    public float[] lanes = { -1.7f, 0f, 1.7f };
    public float spawnDistance = 20f;
    public float spawnY = 12f;
    public float pickupChance = 0.2f;
    public float missionCheckTime = 1f;

    private GameStateMachine m_StateMachine;
    private readonly List<Entity> m_Entities = new List<Entity>();
    private readonly List<Pickup> m_Items = new List<Pickup>();
    private readonly List<Bullet> m_Bullets = new List<Bullet>();
    private float m_SpawnTimer;
    private float m_MissionTimer;
    private int m_RevivesUsed;

    /// <summary>
    /// While paused the world still moves, but the player, the score and the spawns stand still.
    /// </summary>
    public bool IsPause { get; set; }

    public List<Pickup> Items
    {
        get { return m_Items; }
    }

    void Start()
    {
        m_StateMachine = new GameStateMachine();
        m_StateMachine.PushState(new GamePlay());
    }

    void Update()
    {
        m_StateMachine.Update(Time.deltaTime);
    }

    /// <summary>
    /// Resets the run and shows the mission panel paused; its tap-to-play resumes.
    /// </summary>
    public void Init()
    {
        m_Entities.Clear();
        m_Items.Clear();
        m_Bullets.Clear();
        m_SpawnTimer = spawnDistance;
        m_MissionTimer = missionCheckTime;
        m_RevivesUsed = 0;

        Profile.Instance.ClearStage = false;
        Player.Instance.ResetPlayer();
        PlayerStats.Instance.ResetStats();
        DailyMissionManager.Instance.ReloadData();

        IsPause = true;
        UIGame.Instance.ShowDailyMission(true);
    }

    public void Tick(float dt)
    {
        for (int i = m_Entities.Count - 1; i >= 0; i--)
        {
            m_Entities[i].Tick(dt);
        }
        for (int i = m_Items.Count - 1; i >= 0; i--)
        {
            m_Items[i].Tick(dt);
        }
        for (int i = m_Bullets.Count - 1; i >= 0; i--)
        {
            m_Bullets[i].Tick(dt);
        }
        UIGame.Instance.Tick(dt);

        if (IsPause)
        {
            return;
        }

        Player player = Player.Instance;
        player.Tick(dt);

        float step = player.CurrentSpeed * dt;
        PlayerStats.Instance.distanceTravelled += step;
        m_SpawnTimer -= step;
        if (m_SpawnTimer <= 0f)
        {
            m_SpawnTimer += spawnDistance;
            SpawnRoadEntity();
        }

        for (int i = 0; i < enemyWeapons.Length; i++)
        {
            enemyWeapons[i].Tick(dt);
        }

        m_MissionTimer -= dt;
        if (m_MissionTimer <= 0f)
        {
            m_MissionTimer = missionCheckTime;
            DailyMissionManager.Instance.Tick();
        }

        if (player.HPPercentage <= 0f)
        {
            m_StateMachine.PushState(new GameOver());
        }
        else if (PlayerStats.Instance.ScoreToBoss <= 0)
        {
            // The boss fight is not in this code: the stage is cleared as the boss shows up.
            IsPause = true;
            UIGame.Instance.ShowBossWarning(true);
            Profile profile = Profile.Instance;
            GAManager.Instance.TrackBossVisible(profile.CurrentStage, profile.CurrentVehicle, profile.GamePlayCount);
            m_StateMachine.PushState(new StageClear());
        }
    }

    /// <summary>
    /// A road entity, or now and then a pickup, at a random lane above the screen.
    /// </summary>
    void SpawnRoadEntity()
    {
        string name = ROAD_ENTITIES[Random.Range(0, ROAD_ENTITIES.Length)];
        if (Random.Range(0f, 1f) < pickupChance)
        {
            name = DataManager.Instance.variables.RandomPickup().ToString();
        }

        Entity entity = ObjectFactory.SpawnEntity(name);
        entity.Init(new Vector3(lanes[Random.Range(0, lanes.Length)], spawnY, 0f));

        Pickup pickup = entity as Pickup;
        if (pickup != null)
        {
            AddItem(pickup);
        }
        else
        {
            m_Entities.Add(entity);
        }
    }

    /// <summary>
    /// The gems cover the cost of the next revive of this run.
    /// </summary>
    public bool CanRevive()
    {
        return Profile.Instance.Gem >= ReviveCost;
    }

    /// <summary>
    /// The gems the next revive of this run costs.
    /// </summary>
    public int ReviveCost
    {
        get { return DataManager.Instance.GetCostRevive(m_RevivesUsed); }
    }

    public void Revive()
    {
        Profile.Instance.Gem -= ReviveCost;
        m_RevivesUsed++;
        m_StateMachine.PopState();
        Player.Instance.Revive();
        IsPause = false;
    }

    public void RemoveEntity(Entity entity)
    {
        m_Entities.Remove(entity);
    }

    public void AddItem(Pickup item)
    {
        m_Items.Add(item);
    }

    public void RemoveItem(Pickup item)
    {
        m_Items.Remove(item);
    }

    public void AddBullet(Bullet bullet)
    {
        m_Bullets.Add(bullet);
    }

    public void RemoveBullet(Bullet bullet)
    {
        m_Bullets.Remove(bullet);
    }
}
