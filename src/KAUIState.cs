/// <summary>
/// Screen states set through KAUI.SetState; a new KAUI starts in INTERACT.
/// </summary>
public enum KAUIState
{
	INTERACT,
	WAIT_LOAD,
}
