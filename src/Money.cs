/// <summary>
/// The player's coins (game currency) and gems (cash currency), as last read from the server.
/// </summary>
public class Money
{
	static int mGameCurrency;
	static int mCashCurrency;

	public static int pGameCurrency
	{
		get { return mGameCurrency; }
	}

	public static int pCashCurrency
	{
		get { return mCashCurrency; }
	}

	public static void UpdateMoneyFromServer()
	{
		mGameCurrency = GameServer.Coins;
		mCashCurrency = GameServer.Gems;
	}
}
