/*
 * Enumerates game states in order: idle, start, cooked, charred and end.
 */
using UnityEngine;

public enum GameState{
	Idle,
	Start,
	Cooked,
	Charred,
	End
};
