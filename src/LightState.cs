/*
 * Two-value enum, Up and Down, which take the implicit values 0 and 1.
 */
using UnityEngine;

public enum LightState {
	Up,
	Down,
}
