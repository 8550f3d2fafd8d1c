/// <summary>
/// Enumerates context data UI element kinds; only a button is defined.
/// </summary>
public enum ContextDataUIType
{
	BUTTON = 0,
}
