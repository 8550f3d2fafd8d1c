using System;

/// <summary>
/// The state an item of the player's inventory is in.
/// </summary>
[Serializable]
public class UserItemState
{
	public int CommonInventoryID;
}
