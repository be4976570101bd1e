/*
 * Defines game states, with None following Running and Dead.
 */
using UnityEngine;

public enum GameState {
	Running,
	Dead,
	None
}
