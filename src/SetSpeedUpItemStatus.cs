/// <summary>
/// The outcomes of a speed-up. WsWebService parses the server's answer by these member names, so
/// renaming one breaks that parse.
/// </summary>
public enum SetSpeedUpItemStatus
{
	Success,
	InsufficientCash,
	InvalidItem,
}
