/*
 * Shows the swimming control while the avatar is inside this trigger and hides it on leaving.
 * While the avatar is inside, a swim zone exit event shows the control again.
 */
using UnityEngine;

public class UWSwimmingTrigger : KAMonoBase 
{	
	public 	UWSwimmingZone		_UWSwimZone	= null;
	public	UWSwimmingCSM		_UWSwimCSM 	= null;
	
	/// <summary>
	/// Tracks whether the avatar is inside this trigger, so a zone exit while outside shows
	/// nothing.
	/// </summary>
	private bool				mIsAvatarColliding = false;
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject == AvAvatar.pObject)
		{
			mIsAvatarColliding = true;
			
			// Subscribing on enter and unsubscribing on exit keeps the handler attached only
			// during the avatar's stay.
			_UWSwimZone.OnSwimZoneTriggerExit += OnSwimZoneTriggerExit;
			_UWSwimCSM.pSwimZone = _UWSwimZone;
			_UWSwimCSM.Show(true);
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject == AvAvatar.pObject)
		{
			mIsAvatarColliding = false;
			
			_UWSwimZone.OnSwimZoneTriggerExit -= OnSwimZoneTriggerExit;
			
			if(_UWSwimCSM != null)
			{
				_UWSwimCSM.Show(false);
			}
		}
	}
	
	void OnSwimZoneTriggerExit()
	{
		if(_UWSwimCSM != null && mIsAvatarColliding)
		{
			_UWSwimCSM.Show(true);
		}
	}
}
