/*
 * Keeps the player's avatar in static state. Awake records the latest avatar's game object and
 * component, which pObject and pToolbar then expose. The avatar state and the input flag are
 * static and are set through pState and EnableAllInputs. SetUIActive changes the toolbar only when
 * one is assigned.
 */
using UnityEngine;

/// <summary>
/// The player's avatar; pObject is its game object.
/// </summary>
public class AvAvatar : KAMonoBase
{
	public GameObject _Toolbar;

	static GameObject mObject = null;
	static AvAvatar mInstance = null;
	static AvAvatarState mState = AvAvatarState.IDLE;
	static bool mInputEnabled = true;

	public static GameObject pObject
	{
		get { return mObject; }
	}

	public static GameObject pToolbar
	{
		get { return mInstance != null ? mInstance._Toolbar : null; }
	}

	public static AvAvatarState pState
	{
		get { return mState; }
		set { mState = value; }
	}

	public static void SetUIActive(bool inActive)
	{
		if (pToolbar != null)
			pToolbar.SetActive(inActive);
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
		// Each new avatar's Awake replaces these, so the most recent avatar wins.
		mObject = gameObject;
		mInstance = this;
	}
}
