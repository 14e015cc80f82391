using UnityEngine;

/// <summary>
/// Gives the pickup a small push along its local up axis when it appears; it requires a Rigidbody.
/// Walking into it restores the player's health.
/// </summary>
public class HealthPickup : MonoBehaviour
{
    public float explosionForce;
    public Vector3 explosionCenterPosition;
    public float explosionRadius;

    void Start()
    {
        GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * 3f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerManager>() != null)
        {
            Health health = other.GetComponent<Health>();
            health.currentHealth = health.maxHealth;
            Destroy(gameObject);
        }
    }
}
