/*
 * Fist trigger that, on touching an Enemy-tagged object with an IDamagable component, plays a
 * sound and deals the player's fistDamage.
 */
using UnityEngine;

public class Fist : MonoBehaviour
{
    public GameObject hitEffect;
    public AudioSource source;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Enemy")
        {
            var enemy = col.GetComponent<IDamagable>();
            if (enemy != null)
            {
                source.Play();
                enemy.TakeDamage(PlayerMonster.Instance.fistDamage);
            }
        }
    }
}
