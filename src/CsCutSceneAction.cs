/*
 * Lists four cut scene actions with fixed values 0 to 3: on, off, pause and resume.
 */
using UnityEngine;

public enum CsCutSceneAction
{
	ON = 0,
	OFF = 1,
	PAUSE = 2,
	RESUME = 3
}
