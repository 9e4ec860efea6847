/*
 * Moves a projectile along its forward axis and ends it, with destroyEffect, on its first trigger
 * contact other than its shooter's collider; a Player hit also deals damage through IDamagable.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    public float damage;
    public GameObject destroyEffect;

    private GameObject spawner;

    public void Setup(GameObject spawner, float damage = 1, float speed = 1)
    {
        this.damage = damage;
        this.speed = speed;
        this.spawner = spawner;
    }

    void Start()
    {
        // Lifetime cap of 300 seconds for a bullet that never touches anything.
        Destroy(gameObject, 300);
    }

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            col.GetComponent<IDamagable>().TakeDamage(damage);
            Instantiate(destroyEffect, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        else if (spawner != null && col != spawner.GetComponent<Collider>())
        {
            // Any contact other than the shooter's own collider ends the bullet; touching the
            // shooter does nothing.
            Instantiate(destroyEffect, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        else if (spawner == null)
        {
            // With no spawner, because Setup was never called or the shooter has been destroyed,
            // any non-player contact ends the bullet.
            Instantiate(destroyEffect, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
