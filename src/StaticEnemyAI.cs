using UnityEngine;

/// <summary>
/// A standing enemy. FireButton counts the hits on all enemies in one shared total, and the level
/// managers clear the blood flag.
/// </summary>
public class StaticEnemyAI : MonoBehaviour {
	[System.NonSerialized]
	public static int hits;
	[System.NonSerialized]
	public static bool isDrawBloodTexture;
}
