/*
 * The details of an item state, holding only its refill criteria.
 */
using System;

[Serializable]
public class ItemStateDetail
{
	public ItemStateCriteriaReplenishable _CriteriaReplenishable;
}
