/// <summary>
/// Carries the ids for a speed-up; WsWebService.SetSpeedUpItem reads only ItemID and
/// UserItemPositionID.
/// </summary>
public class SetSpeedUpItemRequest
{
	public int CommonInventoryID;
	public int ItemID;
	public int StoreID;
	public int UserItemPositionID;
}
