using UnityEngine;

/// <summary>
/// A gun: each tick it turns toward its target and fires at its rate.
/// </summary>
public abstract class Weapon : MonoBehaviour
{
    [Header("Weapon settings")]
    public BulletType bulletType = BulletType.Enemy;
    /// <summary>
    /// Shots (or bursts) per second.
    /// </summary>
    public float fireRate = 0.5f;
    public BulletPosition[] bulletPositions;
    [SerializeField] protected float m_Damage = 10f;

    protected Transform m_TransTarget;
    protected BulletData m_BulletData = new BulletData();
    protected float m_FireTimer;

    public float Damage
    {
        get { return m_Damage; }
        set { m_Damage = value; }
    }

    public virtual void Tick(float dt)
    {
        RotateToTarget();

        m_FireTimer += dt;
        if (m_FireTimer >= 1f / fireRate)
        {
            m_FireTimer = 0f;
            Shoot();
        }
    }

    protected abstract void RotateToTarget();

    protected abstract void Shoot();
}
