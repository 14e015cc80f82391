using UnityEngine;

/// <summary>
/// Health of a ground enemy or of the player, taken through its HitBoxes. Reaching zero kills an
/// enemy through its death state, pushed along the hit, or runs KillThePlayer.
/// </summary>
public class Health : MonoBehaviour
{
    public float maxHealth;
    public float currentHealth;

    UIHealthBar healthBar;
    AiAgent agent;

    void Start()
    {
        healthBar = GetComponentInChildren<UIHealthBar>();
        agent = GetComponent<AiAgent>();

        currentHealth = maxHealth;
    }

    public void TakeDamage(float amount, Vector3 direction)
    {
        currentHealth -= amount;
        if (healthBar != null)
        {
            healthBar.SetHealthBarPercentage(currentHealth / maxHealth);
        }

        // Only the hit that crosses zero kills, so later hits on the body do nothing more.
        if (currentHealth <= 0 && currentHealth + amount > 0)
        {
            Die(direction);
        }
    }

    void Die(Vector3 direction)
    {
        if (agent != null)
        {
            AiDeathState deathState = agent.stateMachine.GetState(AiStateId.Death) as AiDeathState;
            deathState.direction = direction;
            agent.stateMachine.ChangeState(AiStateId.Death);
        }
        else
        {
            StartCoroutine(GetComponent<PlayerManager>().KillThePlayer());
        }
    }
}
