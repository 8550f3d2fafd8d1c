using System;

/// <summary>
/// A stage of a farm item, with its state and what speeding it up costs in gems.
/// </summary>
[Serializable]
public class FarmItemStage
{
	public UserItemState _UserItemState;
	public int _SpeedUpCost;
}
