/*
 * Configures an EnemyBase enemy from the riffle values of Settings, keeps TroopsSpawnPoint's troop
 * count in step with its lifetime, and plays a sound with each shot after the base spawns the
 * bullet.
 */
using UnityEngine;

public class Riffle : EnemyBase
{
    public AudioSource source;

    protected override void Awake()
    {
        base.Awake();

        health = settings.riffleHealth;
        moveSpeed = settings.riffleMoveSpeed;
        damage = settings.riffleDamage;
        detectDistance = settings.riffleDetectDistance;
        attackInterval = settings.riffleAttackInterval;
        attackDistance = settings.riffleAttackDistance;
        bulletSpeed = settings.riffleBulletSpeed;

        TroopsSpawnPoint.tropsOnMap += 1;
    }

    protected override void Die()
    {
        TroopsSpawnPoint.tropsOnMap -= 1;
        base.Die();
    }

    protected override void Shot()
    {
        base.Shot();
        source.Play();
    }
}
