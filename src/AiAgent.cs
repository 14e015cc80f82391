/*
 * Runs one ground enemy. Start collects its sibling and child components and the object named
 * Player, then gives a new state machine this agent, registers the idle, chase, attack and death
 * states and enters idle. Update passes every frame to that machine.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Ground enemy: owns the state machine with its four states, starts idle and updates the current
/// state every frame.
/// </summary>
public class AiAgent : MonoBehaviour
{
    public AiStateMachine stateMachine;
    public AiAgentConfig config;
    public NavMeshAgent navMeshAgent;
    public Transform playerTransform;
    public AiFlyingWeapon weapons;
    public Ragdoll ragdoll;
    public UIHealthBar ui;
    public SkinnedMeshRenderer mesh;
    public DeathEffect deathEffect;

    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        weapons = GetComponent<AiFlyingWeapon>();
        ragdoll = GetComponent<Ragdoll>();
        ui = GetComponentInChildren<UIHealthBar>();
        mesh = GetComponentInChildren<SkinnedMeshRenderer>();
        deathEffect = GetComponent<DeathEffect>();
        playerTransform = GameObject.Find("Player").transform;

        // The states are registered before ChangeState so that Idle can be found. stateMachine
        // stays null until Start has run, and Health.Die reads it.
        stateMachine = new AiStateMachine(this);
        stateMachine.RegisterState(new AiIdleState());
        stateMachine.RegisterState(new AiChasePlayerState());
        stateMachine.RegisterState(new AiAttackPlayerState());
        stateMachine.RegisterState(new AiDeathState());
        stateMachine.ChangeState(AiStateId.Idle);
    }

    void Update()
    {
        stateMachine.Update();
    }
}
