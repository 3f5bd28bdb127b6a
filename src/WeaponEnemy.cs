/*
 * Enemy gun that turns toward the player and fires short bursts of bullets. Aiming only happens
 * while the gun is above y = 0, and each shot in a burst comes from a coroutine spaced by
 * shootDelay. Every bullet is set up with fixed level and speed, the gun's damage and its bullet
 * type, then registered with GameManager.
 */
using UnityEngine;
using System.Collections;

public class WeaponEnemy : Weapon {

    [Header("Shoot settings")]
    public int numShoot = 2;
    public float shootDelay = 0.15f;
    public string bulletName = "BulletEnemy";

    public override void Tick(float dt)
    {
        base.Tick(dt);
    }

    protected override void RotateToTarget()
    {
        m_TransTarget = Player.Instance.transform;
        if(transform.position.y > 0 && m_TransTarget != null)
        { 
            Vector3 relativePos = m_TransTarget.transform.position - transform.position;
            // Looks along the offset to the player using the forward axis as up, then zeroes the x
            // and y quaternion parts so only the z and w parts are kept for the turn.
            Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.forward);
            rotation.x = 0;
            rotation.y = 0;
           
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 7 * Time.deltaTime);
        }
    }
    
    protected override void Shoot()
    {
        StartCoroutine(DoDoubleShoot());
    }

    IEnumerator DoDoubleShoot()
    {
        for(int i = 0; i < numShoot; i++)
        {
            DoShoot();
            yield return new WaitForSeconds(shootDelay);
        }
    }

    protected virtual void DoShoot()
    {
        SoundManager.Instance.PlayOneShot(SoundType.BulletEnemy);
     
		Bullet bullet = ObjectFactory.Instance.SpawnBullet(bulletName);
        
        // Level and speed are fixed here for every enemy bullet, while damage and type come from
        // this weapon.
        m_BulletData.level = 5;
        m_BulletData.bulletType = bulletType;
        m_BulletData.damage = Damage;
        m_BulletData.speed = 13;

        // Every bullet leaves from the first configured spawn point, using the gun's current Z
        // angle plus that point's angle offset.
        bullet.Init(m_BulletData, bulletPositions[0].bulletPos.position,transform.rotation.eulerAngles.z, bulletPositions[0].angleZ, BulletDirection.Down);
        GameManager.Instance.AddBullet(bullet);   
    }
}
