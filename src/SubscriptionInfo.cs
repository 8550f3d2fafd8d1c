/// <summary>
/// The player's membership, as the server reports it.
/// </summary>
public class SubscriptionInfo
{
	public static bool _MembershipPurchased = false;

	static bool mIsReady = true;

	public static bool pIsMember
	{
		get { return GameServer.IsMember; }
	}

	public static bool pIsReady
	{
		get { return mIsReady; }
	}

	public static void Reset()
	{
		mIsReady = false;
	}

	/// <summary>
	/// Reloads from the server; ready once it answers.
	/// </summary>
	public static void Init()
	{
		GameServer.Send(() => mIsReady = true);
	}
}
