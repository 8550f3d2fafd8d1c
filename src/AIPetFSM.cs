/*
 * Declares ten named states, with implicit values zero through nine.
 */
using UnityEngine;

public enum AIPetFSM
{
	NORMAL,
	PET_PLAY,
	MOUNTED,
	SCIENCE_LAB,
	CINEMATIC,
	REST,
	CUSTOM,
	IDLE,
	SWIMMING,
    NAVMESHFOLLOW
}
