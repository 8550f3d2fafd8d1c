/// <summary>
/// Two agent kinds; Flurry is zero, so it is the default value.
/// </summary>
public enum AgentType
{
    Flurry,
	Unknown
}
