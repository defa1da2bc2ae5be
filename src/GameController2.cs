/*
 * Empty MonoBehaviour; it has no fields or methods, so it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]

public class GameController2: MonoBehaviour {
	
}
