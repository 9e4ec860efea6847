/*
 * Every spawnInterval seconds while the player lives, spawns a random troop prefab at spawnPoint
 * unless the shared count has reached maxTroops, which Start loads from Settings.
 */
using UnityEngine;
using System.Collections;

public class TroopsSpawnPoint : MonoBehaviour
{
    /// <summary>
    /// Shared by all troop spawners; Bazooka and Riffle add on Awake and subtract on Die, and a
    /// skipped spawn waits a full interval.
    /// </summary>
    public static int tropsOnMap;

    public int maxTroops;
    public float spawnInterval;
    public Transform spawnPoint;
    public GameObject[] troops;
    
    IEnumerator Start()
    {
        maxTroops = Resources.Load<Settings>("Settings").maxTroops;
        while (!PlayerMonster.Instance.IsDead)
        {
            SpawnEnemy();
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    void SpawnEnemy()
    {
        if (tropsOnMap < maxTroops)
        {
            Instantiate(troops[Random.Range(0, troops.Length)], spawnPoint.position, spawnPoint.rotation);
        }
    }
}
