/*
 * Shared enemy behaviour: subclasses set the combat stats in Awake after base.Awake loads
 * Settings, and each frame Update applies burning, then wanders, chases or shoots by distance to
 * the player, then applies knockback. Wandering picks a NavMesh point within 10 units while the
 * player is at or beyond detectDistance; closer in, the enemy walks toward the player until within
 * attackDistance, then fires a Bullet every attackInterval seconds. Damage arrives through
 * TakeDamage, and a trigger tagged Fire starts a timed burn dealing fireDamage per second. Die
 * leaves blood and destroys the object; subclasses extend it.
 */
using UnityEngine;
using System.Collections;

public class EnemyBase : MonoBehaviour, IDamagable, IFireable
{
    [SerializeField]
    protected GameObject takeDamageEffect;

    [SerializeField]
    protected Bullet bullet;

    [SerializeField]
    protected Transform dulo;

    [SerializeField]
    protected ParticleSystem shotParticle;

    [SerializeField]
    protected Transform bottomPoint;

    [SerializeField]
    protected GameObject bloodParticle;

    /// <summary>
    /// Stats left at zero by this class; subclasses fill them in Awake.
    /// </summary>
    protected float health;
    protected float moveSpeed;
    protected float damage;
    protected float detectDistance;
    protected float attackInterval;
    protected float attackDistance;
    protected float bulletSpeed;

    /// <summary>
    /// Time.time of the last shot; starting at zero, the first shot waits until Time.time exceeds
    /// attackInterval.
    /// </summary>
    protected float lastAttackTime;

    protected PlayerMonster player;
    protected NavMeshAgent agent;
    protected Settings settings;
    protected Animator animator;

    /// <summary>
    /// Whether a wander destination is held; cleared on arrival so a new one is chosen.
    /// </summary>
    bool inFreeMove;
    Vector3 freeMoveDest;

    /// <summary>
    /// Current knockback factor, reset to full by KnockBack and reduced by knockBackFalloff per
    /// second in Update.
    /// </summary>
    float knockBackStrength;
    [SerializeField]
    float knockBackStrengthInitial;
    [SerializeField]
    float knockBackFalloff;

    [SerializeField]
    ParticleSystem fireSystem;
    [SerializeField]
    float fireTime;
    [SerializeField]
    float fireDamage;
    /// <summary>
    /// Guards Fire so a running burn is neither restarted nor extended.
    /// </summary>
    bool inFire;

    public void Fire()
    {
        // A Fire during a burn is ignored, so the burn lasts fireTime from the first trigger.
        if (inFire) return;

        Debug.Log(gameObject.name + " fire");
        fireSystem.Play();

        inFire = true;

        StartCoroutine(FireCoroutine());
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Fire")
        {
            Fire();
        }
    }

    IEnumerator FireCoroutine()
    {
        yield return new WaitForSeconds(fireTime);

        fireSystem.Stop();
        inFire = false;
    }

    /// <summary>
    /// Once health reaches zero Die runs, and later hits before the destroy are ignored; otherwise a
    /// hit triggers knockback and an effect, except while burning, since burn damage arrives every
    /// frame.
    /// </summary>
    public virtual void TakeDamage(float damage)
    {
        if (health <= 0) return;
        health -= damage;

        if (health <= 0)
        {
            Die();
        }
        else
        {
            if (!inFire)
            {
                KnockBack();
                Instantiate(takeDamageEffect, transform.position, Quaternion.Inverse(transform.rotation));
            }
        }
    }

    protected virtual void Awake()
    {
        // Loads the Settings asset from a Resources folder; subclass Awake methods read it right
        // after this call.
        settings = Resources.Load<Settings>("Settings");

        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    protected virtual void Start()
    {
        // Read in Start rather than Awake, so PlayerMonster.Awake has set Instance whichever Awake
        // runs first.
        player = PlayerMonster.Instance;
    }

    protected virtual void Update()
    {
        // Burn damage scales with frame time: fireDamage 10 at 60 fps removes about 0.17 health
        // per frame, 10 per second.
        if (inFire)
        {
            TakeDamage(fireDamage * Time.deltaTime);
        }

        // At or beyond detectDistance the enemy wanders instead of chasing.
        if (Vector3.Distance(transform.position, player.transform.position) >= detectDistance)   //free move
        {
            if (!inFreeMove)
            {
                inFreeMove = true;
                // The return value is ignored; after a failed search freeMoveDest is Vector3.zero,
                // the world origin, which then becomes the wander target.
                GameUtils.RandomPoint(transform.position, 10f, out freeMoveDest);
            }
            else if (Vector3.Distance(transform.position, freeMoveDest) <= attackDistance)
            {
                // Arriving within attackDistance of the wander point lets the next frame pick
                // another.
                inFreeMove = false;
            }
            else
            {
                Vector3 forward = freeMoveDest - transform.position;
                // agent.Move takes a world-space offset for this frame, and moveSpeed is not
                // scaled by Time.deltaTime, so it is a distance per frame.
                agent.Move(Vector3.Normalize(forward) * moveSpeed);
                // Height is dropped only for the facing, after the move, so the enemy turns about
                // the vertical axis while the move above still includes height.
                forward.y = 0;
                transform.rotation = Quaternion.LookRotation(forward);
            }
        }
        else
        {
            if (Vector3.Distance(transform.position, player.transform.position) >= attackDistance)  //move to player
            {
                Vector3 forward = player.transform.position - transform.position;
                agent.Move(Vector3.Normalize(forward) * moveSpeed);
                forward.y = 0;
                transform.rotation = Quaternion.LookRotation(forward);
            }
            else
            {
                // Within attackDistance of a dead player the enemy neither turns nor moves, apart
                // from knockback.
                if (!(player.IsDead))   //attack
                {
                    // Example: attackInterval 2 with lastAttackTime 10 fires on the first frame
                    // after Time.time 12.
                    if (Time.time - lastAttackTime > attackInterval)
                    {
                        if (shotParticle != null)
                        {
                            Instantiate(shotParticle, dulo.position, dulo.rotation);
                        }

                        Shot();

                        lastAttackTime = Time.time;
                        animator.SetTrigger("attack");
                    }
                    else
                    {
                        // Between shots the enemy only turns to face the player.
                        Vector3 forward = player.transform.position - transform.position;
                        forward.y = 0;
                        transform.rotation = Quaternion.LookRotation(forward);
                    }
                }
            }
        }

        // Knockback pushes straight away from the player, scaled by distance: 4 units away at
        // strength 0.5 gives a 2-unit offset this frame.
        agent.Move((transform.position - player.transform.position) * knockBackStrength);
        // Strength falls linearly by knockBackFalloff per second and snaps to zero instead of
        // going negative.
        if (knockBackStrength > knockBackFalloff * Time.deltaTime)
        {
            knockBackStrength -= knockBackFalloff * Time.deltaTime;
        }
        else knockBackStrength = 0;
    }

    protected virtual void LeaveBlood()
    {
        var blood = Instantiate(bloodParticle, bottomPoint.position, Quaternion.identity);
        // The factor is drawn from -1.5 to 1.5, so a decal may come out mirrored on every axis or
        // very small.
        blood.transform.localScale *= Random.Range(-1.5f, 1.5f);
        blood.transform.RotateAround(Vector3.up, Random.Range(0, 180));
    }

    protected virtual void Shot()
    {
        var bull = Instantiate(bullet, dulo.position, dulo.rotation);
        // The shooter is passed so the bullet ignores its collider; damage and bulletSpeed come
        // from the subclass stats.
        bull.Setup(gameObject, damage, bulletSpeed);
    }

    protected virtual void Die()
    {
        // Subclass overrides add their own effects or counter updates, then call this.
        LeaveBlood();
        Destroy(gameObject);
    }

    protected void KnockBack()
    {
        // Each hit restarts knockback at full strength rather than adding to it.
        knockBackStrength = knockBackStrengthInitial;
        LeaveBlood();
    }
}
