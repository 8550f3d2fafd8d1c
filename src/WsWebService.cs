using System;

/// <summary>
/// The game's web service calls; each answer comes back on a later frame.
/// </summary>
public class WsWebService
{
	public static void SetSpeedUpItem(SetSpeedUpItemRequest inRequest, WsServiceEventHandler inHandler, object inUserData)
	{
		GameServer.Send(() =>
		{
			int uses;
			SetSpeedUpItemStatus status = (SetSpeedUpItemStatus)Enum.Parse(typeof(SetSpeedUpItemStatus), GameServer.SpeedUpItem(inRequest.ItemID, inRequest.UserItemPositionID, out uses));
			SetSpeedUpItemResult result = new SetSpeedUpItemResult { Success = status == SetSpeedUpItemStatus.Success, Status = status, Amount = uses };
			inHandler(WsServiceType.SET_SPEED_UP_ITEM, WsServiceEvent.COMPLETE, 1, result, inUserData);
		});
	}
}
