/*
 * Death state: on entry it turns the agent into a ragdoll pushed by a force, stops its movement
 * and weapon, hides its UI and starts the death effect.
 */
using UnityEngine;
using UnityEngine.AI;

public class AiDeathState : AiState
{
    public Vector3 direction;
    public AiStateId GetId()
    {
        return AiStateId.Death;
    }
    public void Enter(AiAgent agent)
    {
        agent.ragdoll.ActivateRagdoll();
        // Forces the push upward while keeping whatever x and z were set on the public direction
        // field.
        direction.y = 1f;
        agent.navMeshAgent.isStopped = true;
        agent.ragdoll.ApplyForce(direction * agent.config.dieForce);
        agent.ui.gameObject.SetActive(false);
        agent.mesh.updateWhenOffscreen = true;
        agent.weapons.DeactivateWeapon();
        agent.deathEffect.die();
    }
    public void Exit(AiAgent agent)
    {

    }
    public void Update(AiAgent agent)
    {

    }
}
