/*
 * Spawns a random prefab from enemies at spawnPoint every spawnInterval seconds while the player
 * lives, with no cap on count.
 */
using UnityEngine;
using System.Collections;

public class SpawnPoint : MonoBehaviour
{
    public float spawnInterval;
    public Transform spawnPoint;
    public EnemyBase[] enemies;

    IEnumerator Start()
    {
        // Checked before each spawn, so spawning stops after the player dies.
        while (!PlayerMonster.Instance.IsDead)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    void SpawnEnemy()
    {
        var enemy = enemies[Random.Range(0, enemies.Length)];
        Instantiate(enemy, spawnPoint.position, spawnPoint.rotation);
    }
}
