using System;
using System.Collections.Generic;

/// <summary>
/// The refill rates of an item state; with ApplyRank the rate is chosen by the player's rank.
/// </summary>
[Serializable]
public class ItemStateCriteriaReplenishable
{
	public bool ApplyRank;
	public List<ReplenishableRate> ReplenishableRates;
}
