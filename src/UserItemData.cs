/// <summary>
/// An item the player owns, with how many.
/// </summary>
public class UserItemData
{
	public ItemData Item;
	public int Quantity;
}
