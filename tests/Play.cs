using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine's one scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the level that example/ sets up, as a player would: inputs held for a number of frames.
/// </summary>
static class Play
{
    public static Settings settings = Resources.Load<Settings>("Settings");
    public static PlayerMonster Player { get { return PlayerMonster.Instance; } }
    public static Fist PlayerFist { get { return Object.FindObjectsOfType<Fist>()[0]; } }
    public static Collider FireCollider { get { return Object.FindObjectsOfType<Collider>().Single(c => c.tag == "Fire"); } }

    /// <summary>
    /// A fresh start of the program: the troop and tank counts are static and outlive a level.
    /// Without enemies, the spawn points are switched off before they start.
    /// </summary>
    public static void Start(bool enemies = true)
    {
        TroopsSpawnPoint.tropsOnMap = TankSpawnPoint.tanksOnMap = 0;
        Level.Load();
        foreach (var spawner in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.GetType().Name.EndsWith("SpawnPoint"))) spawner.enabled = enemies;
    }

    public static void Frames(int count, params string[] inputs)
    {
        Level.Hold(inputs);
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    /// <summary>
    /// Walks along z to the given z at the player's speed, 0.1 a frame.
    /// </summary>
    public static void WalkTo(float z)
    {
        float from = Player.transform.position.z;
        Frames((int)System.Math.Round(System.Math.Abs(z - from) * 10), z > from ? "Vertical=1" : "Vertical=-1");
    }

    /// <summary>
    /// A copy of the enemy prefab that the level's spawn points hold.
    /// </summary>
    public static T Spawn<T>(float x, float z) where T : EnemyBase
    {
        var prefabs = Object.FindObjectsOfType<TroopsSpawnPoint>()[0].troops.Select(t => t.GetComponent<EnemyBase>())
            .Append(Object.FindObjectsOfType<TankSpawnPoint>()[0].tank).Concat(Object.FindObjectsOfType<SpawnPoint>()[0].enemies);
        return Object.Instantiate(prefabs.OfType<T>().First(), new Vector3(x, 0, z), Quaternion.identity);
    }

    public static float Health(EnemyBase enemy)
    {
        return (float)typeof(EnemyBase).GetField("health", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(enemy);
    }

    public static int Count(string name)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name + "(Clone)");
    }
}
