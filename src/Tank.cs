/*
 * Configures an EnemyBase enemy from the tank values of Settings and keeps TankSpawnPoint's tank
 * count, adding on Awake and removing on Die, which also spawns dieEffect. Shots play a sound, and
 * the empty LeaveBlood means hits and death leave no blood.
 */
using UnityEngine;

public class Tank : EnemyBase
{
    public GameObject dieEffect;
    public AudioSource source;

    protected override void Awake()
    {
        base.Awake();

        health = settings.tankHealth;
        moveSpeed = settings.tankMoveSpeed;
        damage = settings.tankDamage;
        detectDistance = settings.tankDetectDistance;
        attackInterval = settings.tankAttackInterval;
        attackDistance = settings.tankAttackDistance;
        bulletSpeed = settings.tankBulletSpeed;

        TankSpawnPoint.tanksOnMap += 1;
    }

    protected override void Die()
    {
        Instantiate(dieEffect, transform.position, Quaternion.identity);
        TankSpawnPoint.tanksOnMap -= 1;
        base.Die();
    }

    protected override void Shot()
    {
        base.Shot();
        source.Play();
    }

    protected override void LeaveBlood()
    {

    }
}
