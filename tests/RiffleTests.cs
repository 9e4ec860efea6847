using System.Reflection;
using UnityEngine;
using Xunit;

public class RiffleTests
{
    [Fact]
    public void RiffleTakesItsHealthFromTheAssetAndLeavesTheTroopCountAsItFoundIt()
    {
        var settings = Resources.Load<Settings>("Settings");
        var blood = new GameObject("Blood");
        blood.SetActive(false);
        var obj = new GameObject("Riffle");
        obj.SetActive(false);
        obj.AddComponent<NavMeshAgent>();
        obj.AddComponent<Animator>();
        var riffle = obj.AddComponent<Riffle>();
        foreach (var (field, value) in new (string, object)[] { ("bloodParticle", blood), ("takeDamageEffect", blood), ("bottomPoint", obj.transform) })
        {
            typeof(EnemyBase).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(riffle, value);
        }
        int before = TroopsSpawnPoint.tropsOnMap;

        obj.SetActive(true);
        Assert.Equal(before + 1, TroopsSpawnPoint.tropsOnMap);

        riffle.TakeDamage(settings.riffleHealth - 1);
        Assert.Equal(before + 1, TroopsSpawnPoint.tropsOnMap);
        riffle.TakeDamage(1);
        Assert.Equal(before, TroopsSpawnPoint.tropsOnMap);
    }
}
