/*
 * Passes messages to Unity's Debug log at the info, warning and error levels.
 */
using UnityEngine;

public class UtDebug
{
	public static void Log(object inMessage)
	{
		Debug.Log(inMessage);
	}

	public static void LogWarning(object inMessage)
	{
		Debug.LogWarning(inMessage);
	}

	public static void LogError(object inMessage)
	{
		Debug.LogError(inMessage);
	}
}
