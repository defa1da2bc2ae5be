using UnityEngine;

/// <summary>
/// The weapon that GunManager holds. FireButton spends and refills currentRounds, and hands the
/// fire state to the current gun.
/// </summary>
public class Gun : MonoBehaviour {
	[System.NonSerialized]
	public static int currentRounds;
	public bool fire;
	public bool reloading;
	public string gunName;
}
