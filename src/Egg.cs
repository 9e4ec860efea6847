/*
 * After growTime seconds, spawns the minion prefab where the egg lies and removes the egg.
 */
using UnityEngine;
using System.Collections;

public class Egg : MonoBehaviour
{
    public Minion minion;
    public float growTime;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(growTime);
        Instantiate(minion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
