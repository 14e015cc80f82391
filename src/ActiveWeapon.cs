using UnityEngine;

/// <summary>
/// Fires the weapon the player holds, Pistol or Rifle, while the fire button is held, at the
/// crosshair target; its damage is raised by the player's damageBoostAmount percent.
/// </summary>
public class ActiveWeapon : MonoBehaviour
{
    public Transform crossHairTarget;
    public float damage = 10f;

    void Update()
    {
        RaycastWeapon weapon = GetComponentInChildren<RaycastWeapon>();
        if (weapon == null)
        {
            return;
        }
        weapon.RaycastDestination = crossHairTarget;
        weapon.damage = damage * (100 + GetComponent<PlayerManager>().damageBoostAmount) / 100f;
        bool fireHeld = Input.GetButton("Fire1");
        if (fireHeld && !weapon.isFiring)
        {
            weapon.StartFiring();
        }
        else if (!fireHeld && weapon.isFiring)
        {
            weapon.StopFiring();
        }
        if (weapon.isFiring)
        {
            weapon.UpdateFiring(Time.deltaTime);
        }
        weapon.UpdateBullets(Time.deltaTime);
    }
}
