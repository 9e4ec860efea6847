/*
 * Player singleton that reads Settings in Awake, then each frame handles movement, jumping,
 * gravity, punching, fire breathing, dodging and egg laying, and regenerates stamina and the egg
 * meter. Properties push health, stamina, experience and egg progress to their UI sliders as they
 * change. Animator state hooks call EggDone, DodgeEnd and FistAttackEnd to end actions the
 * animations start, and enemies, bullets and spawners read Instance, IsDead and fistDamage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerMonster : MonoBehaviour, IDamagable
{
    public static PlayerMonster Instance;

    //settings
    float moveSpeed;
    float jumpSpeed;
    float gravity;
    float maxHealth;
    float maxStamina;
    float maxExpirience;

    /// <summary>
    /// Egg meter fill rate per second; the meter counts as full at 1.
    /// </summary>
    float eggingSpeed;

    public float fistDamage;

    //values
    float health;

    float stamina;

    float expirience;

    float egging;

    [SerializeField]
    Slider healthBar;
    [SerializeField]
    Slider staminaBar;
    [SerializeField]
    Slider expirienceBar;
    [SerializeField]
    Slider eggBar;
    [SerializeField]
    GameObject restartButton;

    [SerializeField]
    Collider fireCollider;

    [SerializeField]
    Renderer monsterRenderer;

    public ParticleSystem fistAttackEffect;
    [SerializeField]
    ParticleSystem fireObject;

    [SerializeField]
    Transform rotTransform;

    [SerializeField]
    Collider fistColloder;

    [SerializeField]
    GameObject pressE;

    [SerializeField]
    GameObject findeNest;

    [SerializeField]
    Egg eggPrefab;

    CharacterController controller;
    Animator animator;
    Settings settings;

    float moveTime;
    Color color;

    /// <summary>
    /// Last grounded input, kept while airborne so the facing still uses it.
    /// </summary>
    Vector3 playerInput = Vector3.zero;
    /// <summary>
    /// Persists across frames; while airborne or dodging only its y changes, so horizontal motion
    /// carries through jumps.
    /// </summary>
    Vector3 moveDirection = Vector3.zero;

    #region Properties
    public float Health
    {
        get
        {
            return health;
        }
        set
        {
            health = value;
            // The animator gets raw health while the bar gets the fraction: 30 of 120 shows 0.25.
            animator.SetFloat("health", health);
            healthBar.value = health / maxHealth;
        }
    }

    public float Stamina
    {
        get
        {
            return stamina;
        }
        set
        {
            stamina = value;
            staminaBar.value = stamina / maxStamina;
        }
    }

    public float Expirience
    {
        get
        {
            return expirience;
        }
        set
        {
            expirience = value;
            expirienceBar.value = expirience / maxExpirience;
        }
    }

    public float Egging
    {
        get
        {
            return egging;
        }
        set
        {
            egging = value;
            // Egging is already a 0 to 1 fraction, so it goes to the bar unscaled.
            eggBar.value = egging;
        }
    }

    public bool IsDead { get; set; }
    public bool InDodge { get; set; }
    public bool InEggMaking { get; set; }
    public bool InNestZone { get; set; }
    public bool InFire { get; set; }
    #endregion

    void Awake()
    {
        Instance = this;
        settings = Resources.Load<Settings>("Settings");
        controller = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();

        fistDamage = settings.playerFistDamage;
        moveSpeed = settings.playerMoveSpeed;
        jumpSpeed = settings.playerJumpSpeed;
        gravity = settings.playerJumpGravity;
        // maxHealth is assigned before Health so the bar division has a value.
        Health = maxHealth = settings.playerMaxHealth;
        Stamina = maxStamina = settings.playerMaxStamina;
        maxExpirience = settings.playerMaxExpirience;
        eggingSpeed = settings.playerEggingSpeed;
        Expirience = 0;
        // Reading material gives this renderer its own material instance, so the damage flash
        // affects only this monster.
        color = monsterRenderer.material.color;
    }

    public void EggDone()
    {
        // Cleared first, so Update takes input again next frame; the egg appears where the player
        // stands when the animation ends.
        InEggMaking = false;
        Instantiate(eggPrefab, transform.position, Quaternion.identity);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Nest")
        {
            findeNest.SetActive(false);
            InNestZone = true;
            // The "press E" hint shows on entry when an egg can be laid, as Update checks it.
            if (Egging >= 1)
            {
                pressE.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Nest")
        {
            findeNest.SetActive(true);
            InNestZone = false;
            pressE.SetActive(false);
        }
    }

    void Update()
    {
        // While dead or laying an egg, all input is ignored and gravity is not applied.
        if (IsDead || InEggMaking) return;

        // Input and jump are read only on the ground and outside a dodge; otherwise the previous
        // horizontal velocity continues.
        if (controller.isGrounded && !InDodge)
        {
            // Laying needs a full meter inside the nest zone; the meter empties at once, and the
            // rest of this frame still runs.
            if (Input.GetButtonDown("Egg") && !InEggMaking && InNestZone && Egging >= 1)
            {
                pressE.SetActive(false);

                InEggMaking = true;
                animator.SetTrigger("egg");
                Egging = 0;
            }

            playerInput = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = playerInput;
            moveDirection *= moveSpeed;
            // The animator gets squared speed: full diagonal input at speed 5 gives 25 + 25 = 50.
            animator.SetFloat("moveSpeed", moveDirection.sqrMagnitude);

            if (Input.GetButton("Jump"))
            {
                // Jump sets upward speed directly, and holding the button re-applies it on each
                // grounded frame.
                moveDirection.y = jumpSpeed;
            }
        }

        // On the ground y was just reset to zero, so one frame of gravity pushes the controller
        // down and keeps isGrounded true; in the air the fall speed keeps growing.
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);

        if (playerInput.sqrMagnitude > 0)
        {
            // Facing keeps its last heading when input is zero, since LookRotation needs a
            // non-zero vector.
            rotTransform.rotation = Quaternion.LookRotation(playerInput);
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The fist collider stays on until the attack state exits and FistAttackEnd turns it
            // off.
            fistColloder.enabled = true;
            animator.SetTrigger("attackHand");
        }

        // Fire drains stamina per second while the right button is held; with drain 20 and regen 5
        // the net loss is 15 per second.
        if (Input.GetMouseButton(1) && Stamina > 0)
        {
            animator.SetFloat("fireTime", 1);
            InFire = true;
            fireCollider.enabled = true;
            Stamina -= settings.playerStaminaUsedByFire * Time.deltaTime;
            fireObject.Play();
        }

        // Also runs on the frame stamina reaches zero, so fire stops; stamina may dip slightly
        // below zero first.
        if (Input.GetMouseButtonUp(1) || Stamina <= 0)
        {
            animator.SetFloat("fireTime", 0);
            InFire = false;
            fireCollider.enabled = false;
            fireObject.Stop();
        }

        // A dodge can start in the air or mid-dodge, and ends only when the dodge state exits.
        if (Input.GetButtonDown("Dodge"))
        {
            InDodge = true;
            animator.SetTrigger("dodge");
        }

        if (InDodge)
        {
            // Added to the regular move, pushing along the facing at playerDodgeSpeed per second.
            controller.Move(rotTransform.forward * settings.playerDodgeSpeed * Time.deltaTime);
        }

        RegenStamina();
        RegenEgging();
    }

    public void DodgeEnd()
    {
        InDodge = false;
    }

    public void FistAttackEnd()
    {
        fistColloder.enabled = false;
    }

    void RegenStamina()
    {
        if (Stamina < maxStamina)
        {
            // The check comes before adding, so stamina can exceed maxStamina by one frame's
            // regen.
            Stamina += settings.playerRegenStamina * Time.deltaTime;
        }
    }

    void RegenEgging()
    {
        if (Egging < 1)
        {
            // Example: eggingSpeed 0.1 fills the meter from 0 to 1 in about ten seconds, then
            // stops.
            Egging += eggingSpeed * Time.deltaTime;
        }
    }

    void Die()
    {
        // IsDead stops Update, ends the spawners' loops and stops enemies from attacking.
        IsDead = true;
        animator.SetBool("isDead", true);
        restartButton.SetActive(true);
    }

    /// <summary>
    /// Flashes the material white for 0.3 s, then restores the colour saved in Awake, so that a
    /// hit during a flash does not keep the white.
    /// </summary>
    IEnumerator DamageCoroutine()
    {
        monsterRenderer.material.color = Color.white;
        yield return new WaitForSeconds(0.3f);
        monsterRenderer.material.color = color;
    }

    public void TakeDamage(float damage)
    {
        // Damage applies even after death; each hit at or below zero calls Die again, which
        // repeats the same settings.
        Health -= damage;

        StartCoroutine(DamageCoroutine());

        if (Health <= 0)
        {
            Die();
        }
    }

}
