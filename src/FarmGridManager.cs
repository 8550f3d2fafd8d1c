using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The farm's grid of cells. Which cells are unlocked is kept in the player's pair data and read
/// back when the farm loads.
/// </summary>
public class FarmGridManager : KAMonoBase
{
	public const string mUnlockedCellsKey = "UnlockedCells";

	public int _PairDataID = 2014;
	public float _CellSize = 2;
	public List<FarmGridCell> _Cells = new List<FarmGridCell>();

	PairData mPairData;

	void Awake()
	{
		PairData.Load(_PairDataID, OnPairDataLoaded);
	}

	void OnPairDataLoaded(PairData pData, object inUserData)
	{
		mPairData = pData;
		string saved = pData.GetStringValue(mUnlockedCellsKey, null);
		if (saved == null)
			return;

		List<string> unlocked = new List<string>(saved.Split(','));
		for (int i = 0; i < _Cells.Count; ++i)
			_Cells[i]._IsUnlocked = unlocked.Contains(i.ToString());
	}

	public List<FarmGridCell> GetUnlockedGridCells()
	{
		return _Cells.FindAll(c => c._IsUnlocked);
	}

	/// <summary>
	/// The item goes in the list of the cell it stands on.
	/// </summary>
	public void PlaceItem(FarmItem inItem)
	{
		Vector3 position = inItem.transform.position;
		foreach (FarmGridCell cell in _Cells)
		{
			if (Mathf.Abs(position.x - cell._Position.x) < _CellSize / 2 && Mathf.Abs(position.z - cell._Position.z) < _CellSize / 2)
				cell._ItemOnGrids.Add(inItem);
		}
	}

	public void SaveUnlockedGrids()
	{
		List<string> unlocked = new List<string>();
		for (int i = 0; i < _Cells.Count; ++i)
		{
			if (_Cells[i]._IsUnlocked)
				unlocked.Add(i.ToString());
		}
		mPairData.SetValueAndSave(mUnlockedCellsKey, string.Join(",", unlocked));
	}
}
