/// <summary>
/// The player's inventory, as the server keeps it.
/// </summary>
public class CommonInventoryData
{
	static CommonInventoryData mInstance = new CommonInventoryData();

	public static CommonInventoryData pInstance
	{
		get { return mInstance; }
	}

	public int GetQuantity(int inItemID)
	{
		return GameServer.GetItemQuantity(inItemID);
	}

	/// <summary>
	/// Null when the player has none of the item.
	/// </summary>
	public UserItemData FindItem(int inItemID)
	{
		int quantity = GetQuantity(inItemID);
		if (quantity <= 0)
			return null;
		return new UserItemData { Item = new ItemData { ItemID = inItemID }, Quantity = quantity };
	}
}
