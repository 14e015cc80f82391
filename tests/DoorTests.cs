using System.Linq;
using UnityEngine;
using Xunit;

public class DoorTests : Play
{
    static DoorEvent Door => Get<DoorEvent>("TheDoor");

    /// <summary>Up to the door event, with a player that outlives the flying enemies' fire.</summary>
    static void StartTheDoor()
    {
        InGame("walk BuildingPlans", "walk RiflePickup");
        var health = Get<Health>("Player");
        health.maxHealth = health.currentHealth = 10000;
        Run("walk DoorStartTrigger");
    }

    [Fact]
    public void Door_event_from_its_trigger_to_the_third_mission()
    {
        StartTheDoor();
        Assert.Null(Find("DoorStartTrigger"));
        Assert.True(Find("DoorIntro") != null && Find("DoorHealthBar") != null);
        Run("wait 3.1");
        Assert.True(Find("DoorIntro") == null && Find("DoorShootTargets") != null);
        Run("wait 3");
        Assert.Null(Find("DoorShootTargets"));
        Assert.Equal(1, Door.targets.Count(t => t.activeSelf));

        Run("aim DoorTarget", "fire 0.5");
        Assert.InRange(Door.currentHealth, 1, 299);
        Assert.Equal(Door.currentHealth, Door.HealthBar.value);
        Assert.NotNull(Find("ImpactEffect(Clone)"));
        Run("fire 3");
        Assert.True(Door.currentHealth <= 0);
        Assert.True(Find("DoorLeft") == null && Find("DoorRight") == null);
        Assert.True(Door.DoorExplode.isPlaying && Door.DoorRubble.isPlaying);
        Assert.Equal(0, Door.targets.Count(t => t.activeSelf));
        Assert.True(Find("DoorDestroyed") != null && Find("DoorHealthBar") == null);
        int spawned = All<FlyingEnemy>().Length;
        Run("wait 3");
        Assert.Null(Find("DoorDestroyed"));
        Assert.Equal(spawned, All<FlyingEnemy>().Length);
        Run("wait 5");
        Assert.True(Player.MissionUIElements[5].activeSelf && Player.PostDoorAttack.activeSelf);
        Assert.False(Player.MissionUIElements[6].activeSelf);
        Run("wait 5");
        Assert.True(Player.MissionUIElements[6].activeSelf);
    }

    [Fact]
    public void Flying_enemy_from_its_spawn_to_its_death_and_drops()
    {
        StartTheDoor();
        Door.maxEnemies = 1;
        Assert.True(Until(() => All<FlyingEnemy>().Any(), 10));
        Run("wait 0.02");
        var enemy = All<FlyingEnemy>()[0];
        Assert.Equal(1, enemy.models.Count(m => m.activeSelf));
        Assert.True(enemy.models[enemy.tempModel].activeSelf);
        Assert.Single(enemy.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Spawn"));
        var player = Get<Health>("Player");
        var agent = enemy.GetComponent<UnityEngine.AI.NavMeshAgent>();
        Assert.True(Until(() => player.currentHealth < player.maxHealth, 10));
        Assert.InRange(Vector3.Distance(enemy.transform.position, Find("Player").transform.position), 0, agent.stoppingDistance);

        var icon = enemy.minimapIcon;
        Run("aim " + enemy.name);
        Input.held.Add("Fire1");
        Assert.True(Until(() => enemy.GetComponent<FlyingHealth>().currentHealth <= 0, 2));
        Input.held.Clear();
        Assert.Equal(All<FlyingEnemy>().Length - 1, Door.spawnedEnemies);
        Assert.Equal(1, Player.damageBoostAmount);
        Run("wait 0.1");
        Assert.True(enemy.deathFX.isPlaying && enemy.deathParticle.activeSelf);
        Assert.False(icon.activeSelf || enemy.models[enemy.tempModel].activeSelf);
        Assert.False(enemy.GetComponentInChildren<Canvas>().enabled);
        Assert.False(enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        Assert.Contains(Find("---PickUps----------------------").GetComponentsInChildren<Transform>(), t => t.name == "Cog(Clone)");
        Run("wait 4");
        Assert.True(enemy == null);
    }

    [Fact]
    public void Spawns_stop_at_maxEnemies_alive()
    {
        StartTheDoor();
        Run("wait 20");
        Assert.Equal(Door.maxEnemies, All<FlyingEnemy>().Length);
        Assert.Equal(Door.maxEnemies, Door.spawnedEnemies);
        Assert.All(All<FlyingEnemy>(), e => Assert.Equal("DoorSpawn", e.transform.parent.tag));
    }
}
