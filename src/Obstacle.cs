/*
 * The base road hazard. Each Tick moves it down by the player's current speed minus its own Speed.
 * While PlayerPassed is false it calls OnPlayerPassed once the player is within 2 units sideways
 * and above the obstacle's top. It is removed below m_DisablePos. Contact forwards Damage to the
 * player.
 */
using UnityEngine;

public class Obstacle : Entity
{
    public override void Init (Vector3 pos)
    {
        m_DisablePos = -20f;
        transform.position = pos;
        Speed = 0f;
        Damage = 1000f;
        PlayerPassed = false;
    }

    public override void Tick (float dt)
    {
        // With Speed 0 the obstacle closes at exactly the player's speed, so it appears fixed to
        // the road; for example, speed 12 and dt 0.02 move it 0.24 down.
        m_FinallySpeed = Singleton<Player>.Instance.CurrentSpeed - Speed;
        // A smooth time of 0 makes SmoothDamp reach the target almost at once, so this is
        // effectively a direct step.
        transform.position = Vector3.SmoothDamp (transform.position, transform.position + Vector3.down * m_FinallySpeed * dt, ref m_RefVelocity, 0f);
        if (!PlayerPassed) {
            Vector3 _playerPos = Singleton<Player>.Instance.CurrentPos;
            if (Mathf.Abs (_playerPos.x - transform.position.x) < 2.0f) {
               Vector3 _entityPosition = transform.position;
                if (_entityPosition.y + heigh < Singleton<Player>.Instance.CurrentPos.y) {
                    OnPlayerPassed ();
                }
            }
        }
        if (transform.position.y < m_DisablePos) {
            RemoveMe ();
        }
    }

    public override void Die ()
    {
    }

    protected override void OnCollider (Collider2D collision)
    {
        if (collision.CompareTag ("Player")) {
            // Die is empty here, so for a plain Obstacle immortality changes nothing; the damage
            // call below runs in both cases.
            if (Singleton<Player>.Instance.Immortal) {
                Die ();
            }
            Singleton<Player>.Instance.OnReceiveDamage (Damage, "Hazard");
        }
    }

    protected override void OnReceiveDamage (float damage)
    {
       
    }
}
