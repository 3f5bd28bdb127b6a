/*
 * An incoming rocket. For WARNING_TIME seconds after Init it stays still while its Warning child
 * animates. It then launches and falls at a speed taken from speedRange by the player's speed
 * ratio. Passing it bumps the rocket-avoid mission counters. Contact sends 1000 damage; if the
 * player is immortal, the rocket first explodes, drops numItemDrop random pickups and removes
 * itself.
 */
using UnityEngine;

public class Rocket : Entity
{
    private const float WARNING_TIME = 1.3f;

    public Warning warning;
    private float m_WarningTimer;
    public bool Launch { get; set; }

    public FloatRange speedRange = new FloatRange(10, 20);

    public override void Init(Vector3 pos)
    {
        transform.position = pos;
        Speed = speedRange.Lerp(Singleton<Player>.Instance.SpeedRatio);
        Damage = 1000f;
        m_DisablePos = -10f;
        m_WarningTimer = WARNING_TIME;

        float halfCam = Camera.main.orthographicSize;
        float range = Mathf.Abs(pos.y);
        // This places the warning 1.5 units inside the top screen edge. For example, with
        // orthographicSize 5, pos.y 12 and the camera centred at 0, the local y is -(12 - 5 + 1.5)
        // = -8.5, giving world y 3.5.
        Vector3 localPos = new Vector3(0f, -(range - halfCam + 1.5f), 0f);
        warning.transform.localPosition = localPos;
        warning.gameObject.SetActive(true);
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.RocketAlert);
        Launch = false;
    }

    public override void Tick(float dt)
    {
        m_WarningTimer -= dt;
        // While time remains, Tick returns early after animating the warning, so the rocket does
        // not move.
        if (m_WarningTimer > 0f)
        {
            //warning
            warning.Tick(dt);
            return;
        }

        // Launch ensures the launch sound plays only once after each Init.
        if (!Launch)
        {
            Launch = true;
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.Rocket);
        }
        warning.gameObject.SetActive(false);
        // Speed is re-evaluated every frame to follow the player's speed ratio, and unlike
        // Obstacle the player's speed is not subtracted.
        Speed = speedRange.Lerp(Singleton<Player>.Instance.SpeedRatio);
        m_FinallySpeed = Speed;
        transform.position = Vector3.SmoothDamp(transform.position, transform.position +
            Vector3.down * m_FinallySpeed * dt, ref m_RefVelocity, 0f);

        if (!PlayerPassed)
        {
            Vector3 _playerPos = Singleton<Player>.Instance.CurrentPos;
            if (Mathf.Abs(_playerPos.x - transform.position.x) < 2.0f)
            {
                // The rocket counts as passed once its top edge is below the player while within 2
                // units sideways.
                if (transform.position.y + heigh < Singleton<Player>.Instance.CurrentPos.y)
                {
                    OnPlayerPassed();
                }
            }
        }
        if (transform.position.y < m_DisablePos)
        {
            RemoveMe();
        }
    }

    protected override void OnPlayerPassed ()
    {
        base.OnPlayerPassed ();
        Singleton<DailyMissionManager>.Instance.SmartIncrease(PropertyDailyType.AvoidRocket);
        Singleton<DailyMissionManager>.Instance.SmartIncrease(PropertyDailyType.AvoidRocketOneRace);
    }

    public override void Die()
    {
        SpawnExplosion(transform.position);
        SpawnItems();
        RemoveMe();
    }

    protected void SpawnItems ()
    {
        for (int i = 0; i < numItemDrop; i++) {
            PickupType _t = Singleton<DataManager>.Instance.variables.RandomPickup ();
            // The pickup type's name is used as the spawn key, and each item starts at the
            // rocket's position.
            Pickup _p = ObjectFactory.SpawnEntity (_t.ToString ()) as Pickup;
            _p.Init (transform.position);
            Singleton<GameManager>.Instance.AddItem (_p);
        }
    }

    protected override void OnReceiveDamage(float damage)
    {
       
    }

    protected override void OnCollider(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (Singleton<Player>.Instance.Immortal)
            {
                Die();
            }
            Singleton<Player>.Instance.OnReceiveDamage(Damage, "Rocket");
        }
    }
}
