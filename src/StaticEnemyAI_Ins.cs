using UnityEngine;

/// <summary>
/// The enemies that level 4 brings in; the level managers clear the blood flag.
/// </summary>
public class StaticEnemyAI_Ins : MonoBehaviour {
	[System.NonSerialized]
	public static bool isDrawBloodTexture;
}
