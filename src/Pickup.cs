/*
 * A collectible item. Init places it at pos with a random velocity and a downward acceleration of
 * 4. Each Tick integrates Position and Distance, bounces off the side walls and removes the item
 * once it falls below -8. After Magnetise, the item stops following that path and moves toward the
 * player instead. Touching the player posts OnPickupCollected with pickupType, then unregisters
 * the item from GameManager and despawns it.
 */
using System;
using UnityEngine;
using DemoObserver;

public class Pickup : Entity
{
    public PickupType pickupType;
    public bool magnetised;

    protected float m_MagnetSpeed;
    protected float m_MagnetScale;

    public float magnetAcceleration = 5;


    public override void Init(Vector3 pos)
    {
        m_Player = Singleton<Player>.Instance;
        transform.position = pos;
        Rotation = 0f;
        RotationSpeed = 360f;

        Position = pos.x;
        Distance = pos.y;

        Speed = 0f;
        Damage = 0f;
        magnetised = false;

        Acceleration = new Vector2(0f, -4f);
        // This uses the int overload of Random.Range, whose maximum is exclusive, so x ranges from
        // -5 to 4 and y from -5 to 2.
        float velocityX = UnityEngine.Random.Range(-5, 5);
        float velocityY = UnityEngine.Random.Range(-5, 3);
        m_Velocity = new Vector2(velocityX, velocityY);
    }

    public override void Tick(float dt)
    {
        Position += Velocity.x * dt;
        Distance += Velocity.y * dt;

        Velocity += Acceleration * Time.deltaTime;
        Rotation = Mathf.Repeat(Rotation + RotationSpeed * dt, 360f);

        // The playfield is 6.8 units wide, so x stays within ±3.4. Leaving it clamps the position
        // and reverses sideways velocity; for example, 3.6 becomes 3.4 and velocity 2 becomes -2.
        float halfWidth = 6.8f / 2;
        float minX = -halfWidth;
        float maxX = halfWidth;
        if (Position < minX || Position > maxX)
        {
            Position = Mathf.Clamp(Position, minX, maxX);
            m_Velocity.x *= -1;
        }

        if (transform.position.y < -8f)
        {
            RemoveMe();
        }

        if (!magnetised)
        {
            transform.position = new Vector3(Position, Distance, 0f);
            return;
        }
        // m_MagnetScale ramps up from 0 at magnetAcceleration per second, taking about 0.2 s at
        // the default of 5, so the pull eases in.
        if (m_MagnetScale < 1.0f)
        {
            m_MagnetScale += dt * magnetAcceleration;
        }
       // MoveTowards steps at most m_MagnetScale * m_MagnetSpeed * dt and never overshoots the
       // player.
       transform.position = Vector3.MoveTowards(transform.position, m_Player.transform.position, m_MagnetScale * m_MagnetSpeed * dt);
    }

    public override void Die()
    {
    }

    protected override void OnCollider(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            this.PostEvent(EventID.OnPickupCollected, pickupType);
            RemoveMe();
        }
    }

    public override void RemoveMe()
    {
        Singleton<GameManager>.Instance.RemoveItem(this);
        ObjectFactory.Despawn(transform);
    }

    protected override void OnReceiveDamage(float damage)
    {
       
    }

    public void Magnetise(float speed)
    {
        magnetised = true;
        m_MagnetScale = 0f;
        m_MagnetSpeed = 20.0f;
    }
}
