using UnityEngine;

/// <summary>
/// The player's avatar; pObject is its game object.
/// </summary>
public class AvAvatar : KAMonoBase
{
	static GameObject mObject = null;

	public static GameObject pObject
	{
		get { return mObject; }
	}

	void Awake()
	{
		mObject = gameObject;
	}
}
