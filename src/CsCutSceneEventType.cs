/*
 * Lists three cut scene event types with fixed values 0 to 2: start, actor end and end.
 */
using UnityEngine;

public enum CsCutSceneEventType
{
	START = 0,
	ACTOR_END = 1,
	END = 2
}
