/*
 * Tracks health for a FlyingEnemyBuilding, updating the child health bar on each hit and starting
 * its DeathEffect coroutine once health reaches zero or below.
 */
using UnityEngine;

public class FlyingHealthBuilding : MonoBehaviour
{
    public float maxHealth;
    public float currentHealth;

    UIHealthBar healthBar;
    FlyingEnemyBuilding flyingEnemy;

    void Start()
    {
        healthBar = GetComponentInChildren<UIHealthBar>();
        flyingEnemy = GetComponent<FlyingEnemyBuilding>();

        currentHealth = maxHealth;
    }

    public void TakeDamage(float amount)
    {
        currentHealth -= amount;
        // The bar takes a fraction, so 25 of 100 health shows 0.25.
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
