using UnityEngine;

/// <summary>
/// States are stored by their GetId value, so each id should be used once.
/// </summary>
public interface AiState
{
    AiStateId GetId(); // makes sure all classes can use these functions
    void Enter(AiAgent agent);
    void Update(AiAgent agent);
    void Exit(AiAgent agent);
}
