/// <summary>
/// Avatar states; AvAvatar starts in IDLE.
/// </summary>
public enum AvAvatarState
{
	NONE,
	IDLE,
}
