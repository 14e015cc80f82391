/*
 * Holds one state slot per AiStateId, filled by RegisterState, and forwards Update to the current
 * state; ChangeState calls Exit on the old state, then Enter on the new one.
 */
using System;
using UnityEngine;

public enum AiStateId
{
    Idle,
    ChasePlayer,
    AttackPlayer,
    Death
}
public class AiStateMachine
{
    public AiState[] states;
    public AiAgent agent;
    /// <summary>
    /// Starts as Idle, the first enum value.
    /// </summary>
    public AiStateId currentState;
    public AiStateMachine(AiAgent agent)
    {
        this.agent = agent;
        // Sizing by the enum's member count gives every id a slot, since ids cast straight to
        // indexes.
        int n = Enum.GetNames(typeof(AiStateId)).Length; // makes the array
        states = new AiState[n];
    }
    public void RegisterState(AiState state)
    {
        int index = (int)state.GetId();
        // Registering a second state with the same id replaces the first.
        states[index] = state;
    }
    public AiState GetState(AiStateId stateId)
    {
        int index = (int)stateId;
        return states[index];
    }

    public void Update()
    {
        GetState(currentState)?.Update(agent); // ? symbol skips states that were not registered
    }
    public void ChangeState(AiStateId newState) // deactivate and activate to handle states
    {
        GetState(currentState)?.Exit(agent);
        currentState = newState;
        GetState(currentState)?.Enter(agent);
    }
}
