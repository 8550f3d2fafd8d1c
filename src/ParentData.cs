/// <summary>
/// The parent account's data, as the server keeps it.
/// </summary>
public class ParentData
{
	static ParentData mInstance = new ParentData();
	static bool mIsReady = true;

	public static ParentData pInstance
	{
		get { return mInstance; }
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

	public bool HasItem(int inItemID)
	{
		return GameServer.ParentHasItem(inItemID);
	}
}
