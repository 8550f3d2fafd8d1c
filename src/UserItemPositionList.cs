/// <summary>
/// Builds a new UserItemPositionListData for the given room id on every call.
/// </summary>
public class UserItemPositionList
{
	public static UserItemPositionListData GetInstance(string inRoomID)
	{
		return new UserItemPositionListData(inRoomID);
	}
}
