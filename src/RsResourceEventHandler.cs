/// <summary>
/// Called when a load completes, with the loaded text, or fails.
/// </summary>
public delegate void RsResourceEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject, object inUserData);
