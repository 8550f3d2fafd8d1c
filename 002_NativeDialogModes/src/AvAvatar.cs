using UnityEngine;

/// <summary>
/// The player's avatar; pObject is its game object.
/// </summary>
public class AvAvatar : KAMonoBase
{
	static GameObject mObject = null;
	static bool mInputEnabled = true;

	public static GameObject pObject
	{
		get { return mObject; }
	}

	public static bool pInputEnabled
	{
		get { return mInputEnabled; }
	}

	public static void EnableAllInputs(bool inEnable)
	{
		mInputEnabled = inEnable;
	}

	void Awake()
	{
		mObject = gameObject;
	}
}
