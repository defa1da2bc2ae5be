using UnityEngine;

/// <summary>
/// A second sniper enemy. FireButton counts its hits beside StaticEnemyAI's and resets both on a kill.
/// </summary>
public class SniperEnemy2 : MonoBehaviour {
	[System.NonSerialized]
	public static int hits;
}
