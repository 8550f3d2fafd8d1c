/// <summary>
/// Holds one rank id, which UserRankData fills with 1 when no rank is stored.
/// </summary>
public class UserRank
{
	public int RankID;
}
