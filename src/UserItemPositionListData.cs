using UnityEngine;

/// <summary>
/// The positions of the items in one room, as the server keeps them.
/// </summary>
public class UserItemPositionListData
{
	string mRoomID;

	public UserItemPositionListData(string inRoomID)
	{
		mRoomID = inRoomID;
	}

	/// <summary>
	/// The position of the room's farm item on this object, or null.
	/// </summary>
	public UserItemPosition GetUserItemPositionData(GameObject inObject)
	{
		FarmItem item = inObject.GetComponent<FarmItem>();
		GameServer.ItemPosition position = item == null ? null : GameServer.GetPosition(item._UserItemPositionID);
		if (position == null || position.Room != mRoomID)
			return null;

		return new UserItemPosition { UserItemPositionID = position.ID, Uses = position.Uses, InvLastModifiedDate = position.LastModified };
	}
}
