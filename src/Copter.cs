/*
 * Configures an EnemyBase enemy from the copter values of Settings and spawns dieEffect at its
 * position before the base death; unlike troops and tanks, it changes no spawn counter.
 */
using UnityEngine;

public class Copter : EnemyBase
{
    public GameObject dieEffect;

    protected override void Awake()
    {
        base.Awake();

        health = settings.copterHealth;
        moveSpeed = settings.copterMoveSpeed;
        damage = settings.copterDamage;
        detectDistance = settings.copterDetectDistance;
        attackInterval = settings.copterAttackInterval;
        attackDistance = settings.copterAttackDistance;
        bulletSpeed = settings.copterBulletSpeed;
    }

    protected override void Die()
    {
        Instantiate(dieEffect, transform.position, Quaternion.identity);
        base.Die();
    }
}
