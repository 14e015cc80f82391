using UnityEngine;
using UnityEngine.AI;

public class AiIdleState : AiState
{
    public AiStateId GetId()
    {
        return AiStateId.Idle;
    }
    public void Enter(AiAgent agent)
    {
    }
    public void Exit(AiAgent agent)
    {

    }
    public void Update(AiAgent agent)
    {
        Vector3 agentToPlayerVector = agent.playerTransform.position - agent.transform.position; //find direction to player
        float distance = agentToPlayerVector.magnitude;
        // Spotting needs the player within maxSightDistance units, measured in full 3D.
        if(distance > agent.config.maxSightDistance) //if not close enough to spot
        {
            return;
        }
        Vector3 agentLookVector = agent.transform.forward; // finds in front of enemy
        agentToPlayerVector.Normalize();
        // A positive dot means the player is within 90 degrees either side of the facing, a 180
        // degree view.
        if (Vector3.Dot(agentToPlayerVector,agentLookVector) > 0) // if the vectors direction overlap the player is in front of the enemy
        {
            agent.stateMachine.ChangeState(AiStateId.ChasePlayer);
        }
    }
}
