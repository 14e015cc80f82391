using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A gun whose bullets fly from raycastOrigin toward RaycastDestination, fireRate shots a second,
/// each moving bulletSpeed units a second along a ray. A hit on a HitBox goes to its Health with the
/// bullet's direction; any other hit goes to the TakeDamage of what was hit or of its parents.
/// </summary>
public class RaycastWeapon : MonoBehaviour
{
    class Bullet
    {
        public Vector3 position;
        public Vector3 direction;
        public float time;
    }

    public bool isFiring;
    public float fireRate = 10f;
    public float bulletSpeed = 100f;
    public float maxLifetime = 2f;
    public float damage = 10f;
    public Transform raycastOrigin;
    public Transform RaycastDestination;

    float accumulatedTime;
    List<Bullet> bullets = new List<Bullet>();

    public void StartFiring()
    {
        isFiring = true;
        accumulatedTime = 0f;
        FireBullet();
    }

    public void UpdateFiring(float deltaTime)
    {
        accumulatedTime += deltaTime;
        float fireInterval = 1f / fireRate;
        while (accumulatedTime >= fireInterval)
        {
            FireBullet();
            accumulatedTime -= fireInterval;
        }
    }

    public void UpdateBullets(float deltaTime)
    {
        foreach (Bullet bullet in bullets.ToArray())
        {
            float distance = bulletSpeed * deltaTime;
            RaycastHit hit;
            bullet.time += deltaTime;
            if (Physics.Raycast(bullet.position, bullet.direction, out hit, distance))
            {
                bullets.Remove(bullet);
                HitBox hitBox = hit.collider.GetComponent<HitBox>();
                if (hitBox != null)
                {
                    hitBox.OnRaycastHit(this, bullet.direction);
                }
                else
                {
                    hit.collider.SendMessageUpwards("TakeDamage", damage, SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                bullet.position += bullet.direction * distance;
                if (bullet.time >= maxLifetime)
                {
                    bullets.Remove(bullet);
                }
            }
        }
    }

    public void StopFiring()
    {
        isFiring = false;
    }

    void FireBullet()
    {
        if (RaycastDestination == null)
        {
            return;
        }
        Vector3 origin = raycastOrigin.position;
        bullets.Add(new Bullet { position = origin, direction = (RaycastDestination.position - origin).normalized });
    }
}
