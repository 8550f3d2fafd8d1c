/// <summary>
/// A mission level's name, its membership check flag and the ID of its required item.
/// </summary>
public class CraftTraptionsMissionLevel
{
	public string LevelName;
	public bool CheckMembership;
	public int RequiredItem;
}
