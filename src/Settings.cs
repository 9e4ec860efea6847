/*
 * Designer-edited asset holding the tuning values; PlayerMonster, Minion, EnemyBase and the two
 * counting spawn points load it by the name Settings from a Resources folder, and the headers
 * split the inspector into sections.
 */
using UnityEngine;

[CreateAssetMenu]
public class Settings : ScriptableObject
{
    [Header("Player")]
    public float playerFistDamage;
    /// <summary>
    /// Move and dodge speeds are per second; jump is the upward speed set on a grounded jump, and
    /// gravity is taken from vertical speed per second.
    /// </summary>
    public float playerMoveSpeed;
    public float playerDodgeSpeed;
    public float playerJumpSpeed;
    public float playerJumpGravity;
    public float playerMaxHealth;
    public float playerMaxStamina;
    public float playerMaxExpirience;
    /// <summary>
    /// Stamina regained and spent by fire, per second.
    /// </summary>
    public float playerRegenStamina;
    public float playerStaminaUsedByFire;
    /// <summary>
    /// Egg meter gain per second toward 1.
    /// </summary>
    public float playerEggingSpeed;

    [Header("Minion")]
    public float minionMoveSpeed;
    public float minionFollowRange;

    [Header("Bazooka")]
    public float bazookaHealth;
    public float bazookaMoveSpeed;
    public float bazookaDamage;
    public float bazookaDetectDistance;
    public float bazookaAttackInterval;
    public float bazookaAttackDistance;
    public float bazookaBulletSpeed;

    [Header("Riffle")]
    public float riffleHealth;
    public float riffleMoveSpeed;
    public float riffleDamage;
    public float riffleDetectDistance;
    public float riffleAttackInterval;
    public float riffleAttackDistance;
    public float riffleBulletSpeed;

    [Header("Tank")]
    public float tankHealth;
    public float tankMoveSpeed;
    public float tankDamage;
    public float tankDetectDistance;
    public float tankAttackInterval;
    public float tankAttackDistance;
    public float tankBulletSpeed;

    [Header("Helocopter")]
    public float copterHealth;
    public float copterMoveSpeed;
    public float copterDamage;
    public float copterDetectDistance;
    public float copterAttackInterval;
    public float copterAttackDistance;
    public float copterBulletSpeed;

    [Header("Spawn")]
    public float bazookaSpawnInterval;
    public float riffleSpawnInterval;
    public float tankSpawnInterval;
    public float copterSpawnInterval;
    /// <summary>
    /// Caps read by TankSpawnPoint and TroopsSpawnPoint against their static counters.
    /// </summary>
    public int maxTanks;
    public int maxTroops;
}
