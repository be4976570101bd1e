/*
 * Defines the directions a curve can take, including a None value.
 */
using UnityEngine;

public enum CurveDir {
	Left,
	Right,
	Straight,
	Down,
	Up,
	None
}
