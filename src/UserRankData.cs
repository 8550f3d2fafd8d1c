/// <summary>
/// The player's ranks by type, loaded from the server.
/// </summary>
public class UserRankData
{
	static bool mIsReady = false;

	public static bool pIsReady
	{
		get { return mIsReady; }
	}

	/// <summary>
	/// Loads the ranks; ready once the server answers.
	/// </summary>
	public static void Init()
	{
		mIsReady = false;
		GameServer.Send(() => mIsReady = true);
	}

	public static UserRank GetUserRankByType(int inRankType)
	{
		return new UserRank { RankID = GameServer.GetRank(inRankType) };
	}
}
