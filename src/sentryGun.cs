using UnityEngine;

/// <summary>
/// A sentry gun enemy; the level managers clear the blood flag.
/// </summary>
public class sentryGun : MonoBehaviour {
	[System.NonSerialized]
	public static bool isDrawBloodTexture;
}
