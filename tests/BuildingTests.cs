using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests : Play
{
    static BuildingEvent Building => Get<BuildingEvent>("BuildingContainer");
    static BuildArmory Armory => Get<BuildArmory>("Armory");
    static bool Playing(GameObject particle) => particle.GetComponent<ParticleSystem>().isPlaying;

    /// <summary>Past the door, as the third mission leaves it: the building event's trigger is on.</summary>
    static void StartTheBuilding()
    {
        InGame("walk RiflePickup");
        Player.PostDoorAttack.SetActive(true);
        Run("walk BuildingEventStart");
    }

    [Fact]
    public void Armory_is_built_while_defended_then_the_game_returns_to_the_menu()
    {
        StartTheBuilding();
        Assert.True(Building.BuildingActive && Building.scaffoldNoise.isPlaying && Find("Scaffold") != null);
        Assert.NotNull(Find("BuildingIntro"));
        Run("wait 3.1");
        Assert.True(Find("BuildingProtect") != null && Find("BuildingHealthBar") != null);
        Assert.Equal(Armory.numParts, Building.BuildingBar.maxValue);
        Assert.False(Armory.startBuilding || Playing(Armory.LowerParticle));

        Run("aim FlyingEnemyBuilding(Clone)", "fire 3.5");
        Assert.True(Building.canSpawn);
        Assert.True(Playing(Armory.LowerParticle) && !Playing(Armory.MiddleParticle));
        Assert.True(Armory.LowerParts[0].activeSelf && !Armory.LowerParts[1].activeSelf);
        var part = Armory.LowerParts[0].transform;
        Assert.InRange(part.localPosition.y, 0.1f, 1.99f);
        Run("fire 4.5");
        Assert.Equal(2f, part.localPosition.y);
        Assert.True(!Playing(Armory.LowerParticle) && Playing(Armory.MiddleParticle));
        Assert.Equal(3, Building.completedParts);
        Assert.Equal(3, Building.BuildingBar.value);
        Run("fire 4.5");
        Assert.True(!Playing(Armory.MiddleParticle) && Playing(Armory.TopParticle));
        Run("fire 2.5");
        Assert.Equal(Armory.numParts, Building.completedParts);
        Assert.False(Playing(Armory.TopParticle));
        Assert.False(Building.canSpawn);
        Assert.True(Building.DustCloud.isPlaying);
        float top = Find("Scaffold").transform.position.y;
        Run("wait 2.1");
        Assert.True(Find("Scaffold").transform.position.y < top);
        Assert.True(Building.EventEnded && Find("GameComplete") != null);
        Run("walk RiflePickup", "wait 0.1");
        Assert.True(Player.UIElements[2].activeSelf, "the end of the game runs once, so a weapon taken during it stays shown");
        Assert.False(Building.DustCloud.isPlaying);
        Assert.True(Building.currentHealth > 0);
        Run("wait 3.1");
        Assert.Equal(0, Engine.sceneIndex);
        Assert.Equal(1, Get<UIManager>("UIManager").GameState);
    }

    [Fact]
    public void Raiders_take_the_nearest_target_point_and_destroy_the_building()
    {
        StartTheBuilding();
        Assert.True(Until(() => All<FlyingEnemyBuilding>().Length >= 3, 20));
        Run("wait 0.02");
        var points = GameObject.FindGameObjectsWithTag("EnemyTargetPoint").Select(p => p.transform).ToArray();
        foreach (var raider in All<FlyingEnemyBuilding>())
        {
            var nearest = points.OrderBy(p => Vector3.Distance(p.position, raider.transform.parent.position)).First();
            Assert.Same(nearest, raider.targetTransform);
            Assert.Same(nearest, raider.GetComponentInChildren<BuildingWeapon>().RaycastDestination);
        }
        Assert.True(Until(() => Building.currentHealth <= 0, 30));
        Run("wait 0.1");
        Assert.True(Building.buildingExplode.isPlaying && Building.nukeParticle.activeSelf);
        Assert.True(Find("MissionFailed") != null && Find("BuildingHealthBar") == null);
        Run("walk RiflePickup", "wait 0.1");
        Assert.True(Player.UIElements[2].activeSelf, "the end of the game runs once, so a weapon taken during it stays shown");
        Run("wait 3.1");
        Assert.Equal(0, Engine.sceneIndex);
        Assert.Equal(1, Get<UIManager>("UIManager").GameState);
    }
}
