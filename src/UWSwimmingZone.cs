using System;
using UnityEngine;

/// <summary>
/// The water the avatar swims in, with a trigger collider of its own; it reports when the avatar
/// leaves it.
/// </summary>
public class UWSwimmingZone : KAMonoBase
{
	public event Action OnSwimZoneTriggerExit;

	void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject == AvAvatar.pObject && OnSwimZoneTriggerExit != null)
		{
			OnSwimZoneTriggerExit();
		}
	}
}
