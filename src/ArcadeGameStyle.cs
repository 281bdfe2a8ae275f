/*
 * Lists the three arcade game styles as a serializable enum.
 */
using UnityEngine;

[System.Serializable]
public enum ArcadeGameStyle {
	AGILITY,
	CONFIDENCE,
	SPEED,
}
