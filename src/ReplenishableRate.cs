using System;

/// <summary>
/// How fast an item refills (one use every Rate seconds), how many uses it holds at most and starts
/// with, for one rank or for any rank when Rank is not set.
/// </summary>
[Serializable]
public class ReplenishableRate
{
	public int? Rank;
	public double Rate;
	public int MaxUses;
	public int Uses;
}
