using UnityEngine;
using UnityEngine.AI;

public class AiChasePlayerState : AiState
{
    /// <summary>
    /// Starts at zero so the first update already runs the drift check.
    /// </summary>
    float timer = 0;
    public AiStateId GetId()
    {
        return AiStateId.ChasePlayer;
    }
    public void Enter(AiAgent agent)
    {

    }
    public void Exit(AiAgent agent)
    {

    }
    public void Update(AiAgent agent)
    {
        if (!agent.enabled) //safety to not continue using update if AI gets disabled
        {
            return;
        }
        timer -= Time.deltaTime; // counts down
        if (!agent.navMeshAgent.hasPath)
        {
            agent.navMeshAgent.destination = agent.playerTransform.position; // chases player
        }
        if (timer < 0.0f)
        {
            // Measures how far the player has moved from the current destination, not from the
            // agent, ignoring height.
            Vector3 direction = agent.playerTransform.position - agent.navMeshAgent.destination; // calculates distance to player
            direction.y = 0f;
            float sqDistance = direction.sqrMagnitude;
            // Compared squared to skip a square root, e.g. maxDistance 1 re-paths once drift
            // passes 1 unit; partial paths are left alone.
            if(sqDistance > agent.config.maxDistance * agent.config.maxDistance && agent.navMeshAgent.pathStatus != NavMeshPathStatus.PathPartial) // if player moved away from the destination
            {
                agent.navMeshAgent.destination = agent.playerTransform.position;
            }
            // Resets the countdown so the drift check runs at most once every maxTime seconds.
            timer = agent.config.maxTime;
        }
        // Uses full 3D distance, unlike the flat drift check above.
        if(Vector3.Distance(agent.playerTransform.position,agent.gameObject.transform.position) <= agent.config.AttackRange)//if player enters attack range
        {
            agent.stateMachine.ChangeState(AiStateId.AttackPlayer); 
        }
    }
}
