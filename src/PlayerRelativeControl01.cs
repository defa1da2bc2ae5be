using UnityEngine;

/// <summary>
/// The standing controls of the desktop, switched with enabled by FireButton.
/// </summary>
public class PlayerRelativeControl01 : MonoBehaviour {
	
}
