/*
 * Classifies the running platform from Application.platform: Android or iPhone counts as mobile,
 * and the Windows, macOS or Linux player counts as standalone.
 */
using UnityEngine;

public class UtPlatform
{
	public static bool IsMobile()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	/// <summary>
	/// This build is no Steam build.
	/// </summary>
	public static bool IsSteam()
	{
		return false;
	}

	public static bool IsStandAlone()
	{
		RuntimePlatform platform = Application.platform;
		// Editor platforms count as neither mobile nor standalone.
		return platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.OSXPlayer || platform == RuntimePlatform.LinuxPlayer;
	}
}
