/// <summary>
/// Kinds of ranking; FARM carries an explicit integer value, not zero.
/// </summary>
public enum RankingType
{
	FARM = 9,
}
