using UnityEngine;

/// <summary>
/// A sniper enemy; the level managers clear the blood flag.
/// </summary>
public class SniperEnemyAI : MonoBehaviour {
	[System.NonSerialized]
	public static bool isDrawBloodTexture;
}
