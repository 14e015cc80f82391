/*
 * Loads the first level through the host and checks the mission flow by timing and by walking the
 * player onto trigger objects. It covers timed prompts, cog and weapon pickups, the building plans
 * event, an aimed shot with damage boost, the player's death and return to the menu, and a health
 * pack pickup. The InGame helper clicks LoadGame and waits 1.5 seconds before the test's own
 * commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
    [Fact]
    public void Mission_prompts_come_at_their_times()
    {
        Run("click LoadGame", "wait 0.2");
        var mission = Player.MissionUIElements;
        Assert.True(mission[0].activeSelf);
        Run("wait 5");
        // `==` is used instead of Assert.Null because Unity's overloaded equality reports a
        // destroyed object as null. Prompt 0 is gone by about 5.2 seconds.
        Assert.True(mission[0] == null);
        Assert.False(mission[1].activeSelf);
        // Prompt 1 appears between about 5.2 and 6.2 seconds after the click.
        Run("wait 1");
        Assert.True(mission[1].activeSelf);
        Assert.False(mission[2].activeSelf);
        Run("wait 5");
        Assert.True(mission[1] == null);
        Assert.True(mission[2].activeSelf);
    }

    [Fact]
    public void A_cog_adds_to_the_count_and_goes()
    {
        InGame("walk CogPickup");
        // Only a range is checked. The label must show the exact count, and the damage boost label
        // still reads 0%.
        Assert.InRange(Player.cogAmount, 10, 29);
        Assert.Equal("Cogs: " + Player.cogAmount, Player.cogAmountText.text);
        Assert.Null(Find("Cog"));
        Assert.Equal("0%", Player.damageBoost.text);
    }

    [Fact]
    public void Weapon_pickups_swap_the_held_weapon()
    {
        InGame("walk PistolPickup");
        Assert.True(Player.Pistol.activeSelf && !Player.Rifle.activeSelf && Player.UIElements[2].activeSelf);
        Run("walk RiflePickup");
        Assert.True(!Player.Pistol.activeSelf && Player.Rifle.activeSelf);
    }

    [Fact]
    public void Building_plans_start_the_second_mission()
    {
        // The 11-second wait lets prompt 2 appear before the plans are picked up, so its hiding
        // can be checked.
        InGame("wait 11", "walk BuildingPlans");
        var mission = Player.MissionUIElements;
        Assert.Null(Find("BuildingPlans"));
        Assert.False(mission[2].activeSelf);
        Assert.True(mission[3].activeSelf);
        Assert.True(Player.Mission2Enemies.activeSelf && Player.PrepareTheDoor.activeSelf && Player.DoorStartTrigger.activeSelf);
        Assert.False(Player.PreEnemies.activeSelf);
        // Prompt 4 should appear between 4.9 and 5.1 seconds after the plans are taken.
        Run("wait 4.9");
        Assert.False(mission[4].activeSelf);
        Run("wait 0.2");
        Assert.True(mission[4].activeSelf);
        Run("walk DoorEventPrep");
        Assert.True(Player.PreEnemies.activeSelf);
    }

    [Fact]
    public void A_shot_hits_where_the_player_aims_raised_by_the_damage_boost()
    {
        InGame("walk BuildingPlans", "walk PistolPickup");
        // With the boost set to 50, a shot at the enemy from this spot must take it from 50 to 35.
        // The enemy must also stay Idle.
        Player.damageBoostAmount = 50;
        PlacePlayer(30, 12);
        var enemy = Get<Health>("GroundEnemy(Clone)");
        Run("aim GroundEnemy(Clone)", "fire 0.02", "wait 0.5");
        Assert.Equal(50 - 15, enemy.currentHealth);
        Assert.Equal(AiStateId.Idle, enemy.GetComponent<AiAgent>().stateMachine.currentState);
        Run("walk RiflePickup");
        // The boost label only refreshes on a pickup, here the rifle.
        Assert.Equal("50%", Player.damageBoost.text);
    }

    [Fact]
    public void Enemy_hits_kill_the_player_once_and_return_to_the_menu()
    {
        InGame("walk BuildingPlans");
        var health = Get<Health>("Player");
        // Five health is low enough that one enemy hit at the lookout should kill the player.
        health.currentHealth = 5;
        Run("walk Lookout");
        Assert.True(Until(() => Find("DeathScreen") != null, 5));
        Assert.True(health.currentHealth <= 0);
        Assert.All(Player.UIElements, e => Assert.False(e.activeSelf));
        var ui = Get<UIManager>("UIManager");
        // The death screen holds scene 1 for about three seconds before scene 0 loads. The game
        // then returns to state 1, the main menu.
        Run("wait 2.9");
        Assert.Equal(1, Engine.sceneIndex);
        Run("wait 0.2");
        Assert.Equal(0, Engine.sceneIndex);
        Assert.Equal(1, ui.GameState);
        Assert.Same(ui, All<UIManager>().Single());
    }

    [Fact]
    public void A_health_pack_is_pushed_up_and_restores_the_player()
    {
        InGame();
        // The health pack prefab is taken from the DeathEffect of the first Mission2Enemies child.
        var prefab = Player.Mission2Enemies.transform.GetChild(0).GetComponent<DeathEffect>().healthpack;
        var pack = Object.Instantiate(prefab, new Vector3(3, 1, 3), Quaternion.identity);
        Run("wait 0.1");
        Assert.True(pack.GetComponent<Rigidbody>().velocity.y > 0);
        var health = Get<Health>("Player");
        health.currentHealth = 40;
        Run("walk HealthPack(Clone)");
        // Walking onto the pack raises health from 40 to the full 100, and the pack destroys
        // itself.
        Assert.Equal(100, health.currentHealth);
        Assert.True(pack == null);
    }
}
