/*
 * Helpers to reload the current scene and to find a random NavMesh point near a position.
 */
using UnityEngine;
using System;

public class GameUtils : MonoBehaviour
{
	public void RestartLevel()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public static bool RandomPoint(Vector3 center, float range, out Vector3 result)
    {
        // Tries up to 30 points in a sphere of the given radius, each snapped to NavMesh within 1
        // unit; if all miss, returns false with Vector3.zero.
        for (int i = 0; i < 30; i++)
        {
            Vector3 randomPoint = center + UnityEngine.Random.insideUnitSphere * range;
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomPoint, out hit, 1.0f, NavMesh.AllAreas))
            {
                result = hit.position;
                return true;
            }
        }
        result = Vector3.zero;
        return false;
    }
}
