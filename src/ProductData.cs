/// <summary>
/// The player's product data on the server, with the tutorials finished.
/// </summary>
public class ProductData
{
	public static bool TutorialComplete(string inTutorialKey)
	{
		return GameServer.IsTutorialComplete(inTutorialKey);
	}

	public static void AddTutorial(string inTutorialKey)
	{
		GameServer.SetTutorialComplete(inTutorialKey, true);
	}
}
