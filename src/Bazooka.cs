/*
 * Configures an EnemyBase enemy from the bazooka values of Settings and keeps TroopsSpawnPoint's
 * shared troop count, adding one on Awake and removing one on Die.
 */
using UnityEngine;

public class Bazooka : EnemyBase
{
    protected override void Awake()
    {
        // Must come first, since it loads the settings read below.
        base.Awake();

        health = settings.bazookaHealth;
        moveSpeed = settings.bazookaMoveSpeed;
        damage = settings.bazookaDamage;
        detectDistance = settings.bazookaDetectDistance;
        attackInterval = settings.bazookaAttackInterval;
        attackDistance = settings.bazookaAttackDistance;
        bulletSpeed = settings.bazookaBulletSpeed;

        TroopsSpawnPoint.tropsOnMap += 1;
    }

    protected override void Die()
    {
        TroopsSpawnPoint.tropsOnMap -= 1;
        base.Die();
    }
}
