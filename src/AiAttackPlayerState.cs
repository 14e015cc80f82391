/*
 * Attack state: on entry it arms the agent's weapon and aims it at the player, then each update
 * keeps steering toward the player.
 */
using UnityEngine;
using UnityEngine.AI;

public class AiAttackPlayerState : AiState
{
    public AiStateId GetId()
    {
        return AiStateId.AttackPlayer;
    }
    public void Enter(AiAgent agent)
    {
        agent.weapons.ActivateWeapon();
        agent.weapons.SetTarget(agent.playerTransform);
        // The nav agent halts within 5 units of the player instead of walking into them.
        agent.navMeshAgent.stoppingDistance = 5f;
    }
    public void Exit(AiAgent agent)
    {

    }
    public void Update(AiAgent agent)
    {
        agent.navMeshAgent.destination = agent.playerTransform.position;
    }
}
