/// <summary>
/// Names which web service call a WsServiceEventHandler callback is answering.
/// </summary>
public enum WsServiceType
{
	SET_SPEED_UP_ITEM,
}
