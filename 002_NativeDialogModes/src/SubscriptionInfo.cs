/// <summary>
/// The player's membership, as the server reports it.
/// </summary>
public class SubscriptionInfo
{
	public static bool pIsMember
	{
		get { return GameServer.IsMember; }
	}
}
