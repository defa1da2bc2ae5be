using UnityEngine;

/// <summary>
/// Moves the crouching player on a device, switched with enabled by FireButton.
/// </summary>
public class PlayerJS2 : MonoBehaviour {
	
}
