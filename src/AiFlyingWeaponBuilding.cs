/*
 * Same wrapper as AiFlyingWeapon but for a BuildingWeapon, driving its firing and bullets each
 * frame; SetTarget does nothing, so the weapon's own aim is left as it is.
 */
using UnityEngine;

public class AiFlyingWeaponBuilding : MonoBehaviour //copy of AiFlyingWeapon for building spawned minis
{
    public BuildingWeapon currentWeapon;

    public void FindWeapon(GameObject tempGO)
    {
        // Same two-level child lookup as AiFlyingWeapon, typed to BuildingWeapon.
        currentWeapon = tempGO.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<BuildingWeapon>();
    }

    public void ActivateWeapon()
    {
        currentWeapon.StartFiring();
    }
    public void DeactivateWeapon()
    {
        currentWeapon.StopFiring();
    }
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

    }
}
