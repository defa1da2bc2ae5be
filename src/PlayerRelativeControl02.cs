using UnityEngine;

/// <summary>
/// The crouching controls of the desktop, switched with enabled by FireButton.
/// </summary>
public class PlayerRelativeControl02 : MonoBehaviour {
	
}
