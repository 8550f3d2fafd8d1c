/*
 * Serializable hint data holding the item ID for one puzzle hint.
 */
using System;

[Serializable]
public class CraftTraptionsHintData
{
	public int _ItemID;
}
