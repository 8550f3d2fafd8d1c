/// <summary>
/// The stages a web service handler is told of: completion or error.
/// </summary>
public enum WsServiceEvent
{
	COMPLETE,
	ERROR,
}
