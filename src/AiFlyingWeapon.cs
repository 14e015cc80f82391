/*
 * Wraps an EnemyWeapon found under a spawned object, passing start, stop and target calls to it
 * and advancing its firing and bullets each frame while it fires.
 */
using UnityEngine;

public class AiFlyingWeapon : MonoBehaviour
{
    public EnemyWeapon currentWeapon;

    public void FindWeapon(GameObject tempGO)
    {
        // Expects the weapon on the first child of the first child of tempGO.
        currentWeapon = tempGO.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<EnemyWeapon>(); // gets specific gun script
    }

    public void ActivateWeapon()
    {
        currentWeapon.StartFiring();
    }
    public void DeactivateWeapon()
    {
        currentWeapon.StopFiring();
    }
    /// <summary>
    /// Reads currentWeapon every frame, so FindWeapon or the inspector must set it before this
    /// runs.
    /// </summary>
    private void Update()
    {
        if (currentWeapon.isFiring)
        {
            currentWeapon.UpdateFiring(Time.deltaTime);
            currentWeapon.UpdateBullets(Time.deltaTime);
        }
    }
    public void SetTarget(Transform target)
    {
        currentWeapon.RaycastDestination = target;
    }
}
