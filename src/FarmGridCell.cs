using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cell of the farm grid, with the items placed on it.
/// </summary>
[Serializable]
public class FarmGridCell
{
	public Vector3 _Position;
	public bool _IsUnlocked;

	[NonSerialized]
	public List<FarmItem> _ItemOnGrids = new List<FarmItem>();
}
