using UnityEngine;

/// <summary>
/// The standing touch joystick of a device, switched with enabled by FireButton.
/// </summary>
public class JoystickTouchJS : MonoBehaviour {
	
}
