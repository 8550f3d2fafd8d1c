/// <summary>
/// Each provider is a distinct power of two, so ALL = 15 is 1|2|4|8.
/// </summary>
public enum ServiceProviderType
{
    NONE = 0,
    WEB = 1,
    DATABASE = 2,
    PLAYERPREFS = 4,
    FILE_SYS = 8,
	ALL = 15
}
