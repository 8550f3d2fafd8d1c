/// <summary>
/// Three avatar data states; NORMAL is zero and so the default.
/// </summary>
public enum AvatarDataState
{
    NORMAL,
	FLIGHTSUIT,
	ELF
}
