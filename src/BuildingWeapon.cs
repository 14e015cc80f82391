using UnityEngine;

/// <summary>
/// A building raider's gun, driven by AiFlyingWeaponBuilding and aimed at a target point of the
/// building.
/// </summary>
public class BuildingWeapon : RaycastWeapon
{
}
