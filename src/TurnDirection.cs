/*
 * Defines left and right turns, with None as a third option.
 */
using UnityEngine;

public enum TurnDirection {
	Left,
	Right,
	None
}
