/// <summary>
/// The parent account's data, as the server keeps it.
/// </summary>
public class ParentData
{
	static ParentData mInstance = new ParentData();

	public static ParentData pInstance
	{
		get { return mInstance; }
	}

	public bool HasItem(int inItemID)
	{
		return GameServer.ParentHasItem(inItemID);
	}
}
