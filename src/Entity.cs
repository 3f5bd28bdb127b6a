/*
 * Base class for moving in-game objects that have hit points, take damage and collide, with shared
 * movement and item drop fields. Subclasses supply setup, the per-frame tick, death, damage and
 * collision handling. Trigger contacts go to the subclass during play, but once the stage is
 * cleared any contact removes the entity instead.
 */
using UnityEngine;

public abstract class Entity : MonoBehaviour {
    
    protected Player m_Player;
    protected float m_FinallySpeed;
    protected Vector2 m_Velocity;
    protected Vector3 m_RefVelocity;
    protected float m_HP;
    protected float m_MaxHP;
    protected float m_DisablePos;
    
    public float HP
    {
        get { return m_HP; }
        set { m_HP = value; }
    }
    
    public float MaxHP
    {
        get { return m_MaxHP; }
        set { m_MaxHP = value; }
    }

    public float Speed { get; set; }
    public Vector2 Velocity
    {
        get { return m_Velocity; }
        set { m_Velocity = value; }
    }
    public Vector2 Acceleration { get; set; }
    public float Damage { get; set; }
    public float Position { get; set; }
    public float Rotation { get; set; }
    public float RotationSpeed { get; set; }
    public float Distance { get; set; }
        
    [Space(2)]
    [Header("Item settings")]    
    public int numItemDrop = 1;
    public float percentageItemDrop = 1;
    
    [Space(1)]
    public float heigh = 12.3f;
    
    public abstract void Init(Vector3 pos);

    public abstract void Tick(float dt);

    public abstract void Die();
    protected abstract void OnReceiveDamage(float damage);
    protected abstract void OnCollider(Collider2D collision);
    
    public bool PlayerPassed { get; set; }
    
    protected virtual void OnPlayerPassed()
    {
        PlayerPassed = true;
        
        Debug.Log("OnPlayerPassed");
    }

    /// <summary>
    /// Unregisters from GameManager before handing the transform back to ObjectFactory, so the
    /// manager no longer ticks an object that is despawned.
    /// </summary>
    public virtual void RemoveMe()
    {
        GameManager.Instance.RemoveEntity(this);
        ObjectFactory.Despawn(transform);
    }

    public virtual void SpawnExplosion(Vector3 pos)
    {
        Transform tObj = ObjectFactory.Spawn("Explosion");
        tObj.position = pos;
    }

    /// <summary>
    /// While the stage-clear sequence runs, touching anything removes the entity rather than
    /// dealing or taking damage.
    /// </summary>
    protected void OnTriggerEnter2D(Collider2D collision)
    {
        if(Profile.Instance.ClearStage)
        {
            RemoveMe();
        }
        else
        {
            OnCollider(collision);
        }
    }
}
