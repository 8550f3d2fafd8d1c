/// <summary>
/// Answers whether a tutorial key is marked complete by asking ProductData.
/// </summary>
public class TutorialManager
{
	public static bool HasTutorialPlayed(string inTutorialKey)
	{
		return ProductData.TutorialComplete(inTutorialKey);
	}
}
