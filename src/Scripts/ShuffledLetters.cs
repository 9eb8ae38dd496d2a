/*
 * Holds a string of letters set on an item object; empty by default.
 */
using UnityEngine;

public class ShuffledLetters : MonoBehaviour {
	public string shuffledLetters = string.Empty;
}
