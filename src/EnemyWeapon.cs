using UnityEngine;

/// <summary>
/// An enemy's gun, driven by AiFlyingWeapon and aimed at the player.
/// </summary>
public class EnemyWeapon : RaycastWeapon
{
}
