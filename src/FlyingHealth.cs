/*
 * Tracks a flying enemy's health: TakeDamage subtracts the amount, sets the child health bar to
 * the remaining fraction, and at zero or below starts the enemy's DeathEffect coroutine.
 */
using UnityEngine;

public class FlyingHealth : MonoBehaviour
{
    public float maxHealth;
    public float currentHealth;

    UIHealthBar healthBar;
    FlyingEnemy flyingEnemy;

    void Start()
    {
        healthBar = GetComponentInChildren<UIHealthBar>();
        flyingEnemy = GetComponent<FlyingEnemy>();

        currentHealth = maxHealth;
    }

    public void TakeDamage(float amount)
    {
        currentHealth -= amount;
        healthBar.SetHealthBarPercentage(currentHealth / maxHealth);

        if(currentHealth <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        StartCoroutine(flyingEnemy.DeathEffect());
    }
}
