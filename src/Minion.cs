/*
 * Follower that trails the player: outside its follow range it walks to random NavMesh points near
 * the player, and inside it stands still. Touching a trigger tagged Drop counts it as saved in
 * GameManager and destroys it.
 */
using UnityEngine;

public class Minion : MonoBehaviour
{
    float moveSpeed;
    float followRange;

    PlayerMonster player;
    Settings settings;
    Animator animator;
    NavMeshAgent agent;

    bool inMoveToPlayer;
    Vector3 destPoint;

    bool inDrop;

    void Awake()
    {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        settings = Resources.Load<Settings>("Settings");

        moveSpeed = settings.minionMoveSpeed;
        // Each minion gets its own range, up to one unit beyond the setting.
        followRange = settings.minionFollowRange + UnityEngine.Random.Range(0, 1f);
    }

    void Start()
    {
        player = PlayerMonster.Instance;
    }

    void Update()
    {
        if (inDrop) return;

        if (Vector3.Distance(transform.position, player.transform.position) < followRange)
        {
            animator.SetFloat("moveSpeed", 0);
            inMoveToPlayer = false;
            return;
        }

        // A new target is picked near the player once the previous one is reached or dropped.
        if (!inMoveToPlayer)
        {
            animator.SetFloat("moveSpeed", moveSpeed);
            // A miss of the NavMesh leaves inMoveToPlayer off, so the next frame tries again.
            inMoveToPlayer = GameUtils.RandomPoint(player.transform.position, followRange + UnityEngine.Random.Range(0, 1f), out destPoint);
        }
        else
        {
            Vector3 forward = destPoint - transform.position;
            // moveSpeed is applied per frame, as it is not scaled by Time.deltaTime.
            agent.Move(Vector3.Normalize(forward) * moveSpeed);
            forward.y = 0;
            transform.rotation = Quaternion.LookRotation(forward);

            // Given the 0.1-unit arrival radius, a point the agent cannot reach keeps the minion
            // heading there until the player comes within followRange.
            if (Vector3.Distance(transform.position, destPoint) < 0.1f)
            {
                inMoveToPlayer = false;
            }
        }
    }

    void Dropping()
    {
        inDrop = true;
        // Adding through the property redraws the counter and may trigger the win.
        GameManager.MinionSaved += 1;
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Drop")
        {
            Dropping();
        }
    }
}
