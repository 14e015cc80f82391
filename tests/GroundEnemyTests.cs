using UnityEngine;
using Xunit;

public class GroundEnemyTests : Play
{
    static AiAgent Enemy => Get<AiAgent>("GroundEnemy(Clone)");

    [Fact]
    public void Idle_until_the_player_is_within_sight_and_in_front()
    {
        InGame("walk BuildingPlans");
        PlacePlayer(30, 12);
        Run("wait 0.5");
        Assert.Equal(AiStateId.Idle, Enemy.stateMachine.currentState);
        PlacePlayer(30, 36);
        Run("wait 0.5");
        Assert.Equal(AiStateId.Idle, Enemy.stateMachine.currentState);
        PlacePlayer(30, 34);
        Run("wait 0.02");
        Assert.Equal(AiStateId.ChasePlayer, Enemy.stateMachine.currentState);
    }

    [Fact]
    public void Chase_repaths_only_when_the_player_drifts_and_attacks_within_range()
    {
        InGame("walk BuildingPlans");
        PlacePlayer(30, 34);
        Run("wait 0.04");
        var agent = Enemy.navMeshAgent;
        Assert.Equal(new Vector3(30, 0, 34), agent.destination);
        PlacePlayer(30, 45);
        Run("wait 0.9");
        Assert.Equal(new Vector3(30, 0, 34), agent.destination);
        Run("wait 0.2");
        Assert.Equal(new Vector3(30, 0, 45), agent.destination);
        PlacePlayer(30.5f, 45);
        Run("wait 1.5");
        Assert.Equal(new Vector3(30, 0, 45), agent.destination);
        Assert.Equal(AiStateId.ChasePlayer, Enemy.stateMachine.currentState);
        Assert.True(Until(() => Enemy.stateMachine.currentState == AiStateId.AttackPlayer, 10));
        Assert.InRange(Vector3.Distance(Enemy.transform.position, Find("Player").transform.position), 9.5f, 10f);
        Assert.Equal(5f, agent.stoppingDistance);
        Assert.True(Enemy.weapons.currentWeapon.isFiring);
        Assert.Same(Find("Player").transform, Enemy.weapons.currentWeapon.RaycastDestination);
    }

    [Fact]
    public void From_idle_to_attack_to_death_and_drops()
    {
        InGame("walk BuildingPlans", "walk RiflePickup", "walk Lookout");
        var enemy = Enemy;
        var player = Get<Health>("Player");
        Run("wait 2");
        Assert.Equal(AiStateId.AttackPlayer, enemy.stateMachine.currentState);
        Assert.True(player.currentHealth < 100);
        var healthBar = enemy.ui.foregroundImage.rectTransform;

        Run("aim GroundEnemy(Clone)", "fire 0.5");
        Assert.True(enemy.GetComponent<Health>().currentHealth <= 0);
        Assert.True(healthBar.rect.width <= 0);
        Assert.Equal(AiStateId.Death, enemy.stateMachine.currentState);
        var hips = enemy.GetComponentInChildren<Rigidbody>();
        Assert.False(hips.isKinematic);
        Assert.Equal(enemy.config.dieForce, hips.velocity.y);
        Assert.True(hips.velocity.z < 0);
        Assert.False(enemy.ui.gameObject.activeSelf);
        Assert.False(enemy.weapons.currentWeapon.isFiring);
        Assert.False(enemy.deathEffect.minimapIcon.activeSelf);
        Assert.Equal(1, Player.damageBoostAmount);
        float hurt = player.currentHealth;

        Run("wait 3.8");
        Assert.NotNull(Find("GroundEnemy(Clone)"));
        Assert.Null(Find("Cog(Clone)"));
        Run("wait 0.3");
        Assert.Null(Find("GroundEnemy(Clone)"));
        Assert.Same(Find("---PickUps----------------------").transform, Find("Cog(Clone)").transform.parent);
        Assert.Equal(1, Player.damageBoostAmount);
        Assert.Equal(hurt, player.currentHealth);
    }
}
