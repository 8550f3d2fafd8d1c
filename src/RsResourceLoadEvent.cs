/// <summary>
/// The outcome passed to RsResourceEventHandler: the file was read, or it was missing.
/// </summary>
public enum RsResourceLoadEvent
{
	COMPLETE,
	ERROR,
}
