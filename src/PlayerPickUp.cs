using UnityEngine;

/// <summary>
/// Sits on the player. Touching the pickup tagged Bomb1 or Bomb2 marks that bomb as picked up, and
/// the level managers then show it and, with both, the Bomb button.
/// </summary>
public class PlayerPickUp : MonoBehaviour {
	[System.NonSerialized]
	public static bool Bomb1_bool;
	[System.NonSerialized]
	public static bool Bomb2_bool;

	// The flags outlast a scene load, and a new level's player has picked up nothing.
	void Start(){
		Bomb1_bool = false;
		Bomb2_bool = false;
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Bomb1")
			Bomb1_bool = true;
		if (other.gameObject.tag == "Bomb2")
			Bomb2_bool = true;
	}
}
