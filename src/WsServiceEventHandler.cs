/// <summary>
/// Called when a web service call completes, with its result, or fails.
/// </summary>
public delegate void WsServiceEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData);
