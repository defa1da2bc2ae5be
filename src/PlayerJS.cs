using UnityEngine;

/// <summary>
/// Moves the standing player on a device, switched with enabled by FireButton.
/// </summary>
public class PlayerJS : MonoBehaviour {
	
}
