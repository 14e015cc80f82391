using UnityEngine;

/// <summary>
/// Gives the pickup a small push along its local up axis when it appears; it requires a Rigidbody.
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
}
