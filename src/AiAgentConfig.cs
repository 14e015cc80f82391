/*
 * Asset holding tuning values that the AI states read, such as sight, chase and attack distances.
 */
using UnityEngine;

[CreateAssetMenu()]
public class AiAgentConfig : ScriptableObject
{
    public float maxTime = 1f;

    public float maxDistance = 1f;

    public float dieForce = 10f;

    public float maxSightDistance = 5f;

    public float AttackRange = 10f;
}
