using UnityEngine;

/// <summary>
/// The player's car: speed, HP, lane and the timed power-ups. Lives on the object tagged
/// "Player", whose collider meets the road's entities.
/// </summary>
public class Player : Singleton<Player>
{
    public enum State
    {
        Normal,
        Cinematic,
    }

    [Header("Speed")]
    public float minSpeed = 10f;
    public float maxSpeed = 25f;
    public float acceleration = 0.25f;

    [Header("Effects")]
    public GameObject fxImmortal;
    public float reviveImmortalTime = 3f;

    private float m_HP = 1f;
    private float m_MaxHP = 1f;
    private int m_Lane;
    private float m_ImmortalTime;
    private float m_MagnetTime;
    private float m_MagnetSpeed;
    private float m_ScoreTime;
    private float m_ScoreBonus = 1f;

    public State CurrState { get; set; }

    /// <summary>
    /// Steering is ignored while this counts down.
    /// </summary>
    public float DisableTouchTime { get; set; }

    public float CurrentSpeed { get; private set; }

    public float SpeedRatio
    {
        get { return (CurrentSpeed - minSpeed) / (maxSpeed - minSpeed); }
    }

    public Vector3 CurrentPos
    {
        get { return transform.position; }
    }

    public float HPPercentage
    {
        get { return m_HP / m_MaxHP; }
    }

    public bool Immortal
    {
        get { return m_ImmortalTime > 0f; }
    }

    /// <summary>
    /// The vehicle's multiplier, times a score pickup's while it lasts.
    /// </summary>
    public float ScoreMultiplier
    {
        get
        {
            VehicleData vehicle = DataManager.Instance.GetVehicleData((VehicleType)Profile.Instance.CurrentVehicle);
            return vehicle.scoreMultiplier * (m_ScoreTime > 0f ? m_ScoreBonus : 1f);
        }
    }

    /// <summary>
    /// Full HP from the armour of the current vehicle, slowest speed, middle lane.
    /// </summary>
    public void ResetPlayer()
    {
        CurrState = State.Normal;
        DisableTouchTime = 0f;
        CurrentSpeed = minSpeed;
        m_MaxHP = DataManager.Instance.GetWeaponDamage(Profile.Instance.GetCurrentVehicleUpgradeData()).armor;
        m_HP = m_MaxHP;
        m_ImmortalTime = 0f;
        m_MagnetTime = 0f;
        m_ScoreTime = 0f;
        fxImmortal.SetActive(false);
        SetLane(GameManager.Instance.lanes.Length / 2);
    }

    public void Tick(float dt)
    {
        CurrentSpeed = Mathf.Min(CurrentSpeed + acceleration * dt, maxSpeed);
        DisableTouchTime -= dt;
        m_ScoreTime -= dt;

        if (m_ImmortalTime > 0f)
        {
            m_ImmortalTime -= dt;
            fxImmortal.SetActive(Immortal);
        }

        if (m_MagnetTime > 0f)
        {
            m_MagnetTime -= dt;
            foreach (Pickup item in GameManager.Instance.Items)
            {
                if (!item.magnetised)
                {
                    item.Magnetise(m_MagnetSpeed);
                }
            }
        }

        // The arrow keys stand in for the touch swipes that change lane.
        if (DisableTouchTime <= 0f)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                SetLane(m_Lane - 1);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                SetLane(m_Lane + 1);
            }
        }
    }

    void SetLane(int lane)
    {
        float[] lanes = GameManager.Instance.lanes;
        m_Lane = Mathf.Clamp(lane, 0, lanes.Length - 1);
        transform.position = new Vector3(lanes[m_Lane], transform.position.y, transform.position.z);
    }

    public void OnReceiveDamage(float damage, string source)
    {
        if (Immortal || CurrState == State.Cinematic)
        {
            return;
        }
        m_HP = Mathf.Max(m_HP - damage, 0f);
        Debug.Log("Player takes " + damage + " damage from " + source + ", HP " + m_HP + "/" + m_MaxHP);
        if (m_HP <= 0f)
        {
            SoundManager.Instance.PlayOneShot(SoundType.PlayerExplosion);
        }
    }

    /// <summary>
    /// Back in the race with full HP and a short immortality.
    /// </summary>
    public void Revive()
    {
        m_HP = m_MaxHP;
        SetImmortal(reviveImmortalTime);
    }

    public void SetImmortal(float time)
    {
        m_ImmortalTime = time;
        fxImmortal.SetActive(true);
    }

    /// <summary>
    /// Pulls every item on the road toward the player for a time.
    /// </summary>
    public void Magnetise(float time, float speed)
    {
        m_MagnetTime = time;
        m_MagnetSpeed = speed;
    }

    /// <summary>
    /// Restores a fraction of the max HP (0.3 gives back 30 %).
    /// </summary>
    public void Heal(float fraction)
    {
        m_HP = Mathf.Min(m_HP + m_MaxHP * fraction, m_MaxHP);
    }

    public void SetScoreBonus(float multiplier, float time)
    {
        m_ScoreBonus = multiplier;
        m_ScoreTime = time;
    }
}
