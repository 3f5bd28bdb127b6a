using UnityEngine;

/// <summary>
/// A pooled bullet: flies straight, hurts the player it touches and goes back to the pool after
/// a hit or off screen.
/// </summary>
public class Bullet : MonoBehaviour
{
    protected float m_Damage;
    protected float m_Speed;
    protected Vector3 m_Direction;
    protected float m_Bound;

    /// <summary>
    /// The bullet turns by angle + angleZ degrees from straight up or down.
    /// </summary>
    public void Init(BulletData data, Vector3 position, float angle, float angleZ, BulletDirection direction)
    {
        m_Damage = data.damage;
        m_Speed = data.speed;
        transform.position = position;
        transform.rotation = Quaternion.Euler(0f, 0f, angle + angleZ);
        m_Direction = transform.rotation * (direction == BulletDirection.Up ? Vector3.up : Vector3.down);
        m_Bound = Camera.main.orthographicSize + 2f;
    }

    public void Tick(float dt)
    {
        transform.position += m_Direction * m_Speed * dt;

        Vector3 pos = transform.position;
        if (Mathf.Abs(pos.x) > m_Bound || Mathf.Abs(pos.y) > m_Bound)
        {
            RemoveMe();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Player.Instance.OnReceiveDamage(m_Damage, "Bullet");
            RemoveMe();
        }
    }

    void RemoveMe()
    {
        GameManager.Instance.RemoveBullet(this);
        ObjectFactory.Despawn(transform);
    }
}
