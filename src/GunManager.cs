using UnityEngine;

/// <summary>
/// Holds the player's current gun and its index, which FireButton reads.
/// </summary>
public class GunManager : MonoBehaviour {
	public Gun currentGun;
	public int currentWeapon;
}
