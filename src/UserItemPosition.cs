using System;

/// <summary>
/// Where an item stands in a room, with its uses left and when it last changed.
/// </summary>
public class UserItemPosition
{
	public int? UserItemPositionID;
	public int? Uses;
	public DateTime InvLastModifiedDate;
}
