/// <summary>
/// An item's record, holding only its numeric ID.
/// </summary>
public class ItemData
{
	public int ItemID;
}
