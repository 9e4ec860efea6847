/*
 * Every spawnInterval seconds while the player lives, spawns a tank at spawnPoint unless the
 * shared count has reached maxTanks, which Start overwrites from Settings.
 */
using UnityEngine;
using System.Collections;

public class TankSpawnPoint : MonoBehaviour
{
    /// <summary>
    /// Static, so all tank spawn points share one count, kept by Tank's Awake and Die.
    /// </summary>
    public static int tanksOnMap;

    public int maxTanks;
    public float spawnInterval;
    public Transform spawnPoint;
    public Tank tank;

    IEnumerator Start()
    {
        maxTanks = Resources.Load<Settings>("Settings").maxTanks;
        while (!PlayerMonster.Instance.IsDead)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    void SpawnEnemy()
    {
        if (tanksOnMap < maxTanks)
        {
            Instantiate(tank, spawnPoint.position, spawnPoint.rotation);
        }
    }
}
