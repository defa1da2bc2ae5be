using UnityEngine;

/// <summary>
/// The crouching touch joystick of a device, switched with enabled by FireButton.
/// </summary>
public class JoystickTouchJS2 : MonoBehaviour {
	
}
