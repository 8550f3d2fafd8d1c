/// <summary>
/// The mouse cursor, chosen by name.
/// </summary>
public class KAUICursorManager
{
	static string mCursorName = "Arrow";

	public static string pCursorName
	{
		get { return mCursorName; }
	}

	public static void SetCursor(string inCursorName)
	{
		mCursorName = inCursorName;
	}

	public static void SetDefaultCursor(string inCursorName, bool inShow)
	{
		mCursorName = inCursorName;
	}
}
