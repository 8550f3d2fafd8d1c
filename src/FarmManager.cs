using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The farm room: its items, their action sounds and the water tutorial, started once the farm is
/// ready.
/// </summary>
public class FarmManager : MyRoomsIntMain
{
	[Serializable]
	public class ActionSFX
	{
		public string _ActionName;
		public AudioClip _Clip;
	}

	public GameObject _WaterTutorial;
	public FarmGridManager _GridManager;
	public ActionSFX[] _ActionSFX;

	List<FarmItem> mFarmItems = new List<FarmItem>();
	bool mIsReady;

	public List<FarmItem> pFarmItems
	{
		get { return mFarmItems; }
	}

	void Start()
	{
		Money.UpdateMoneyFromServer();
		UserRankData.Init();
	}

	/// <summary>
	/// Ready once the player's ranks have loaded; then the water tutorial gets its chance to start.
	/// </summary>
	void Update()
	{
		if (!mIsReady && UserRankData.pIsReady)
		{
			mIsReady = true;
			if (_WaterTutorial != null)
				_WaterTutorial.SendMessage("StartTutorial");
		}
	}

	public void AddFarmItem(FarmItem inItem)
	{
		mFarmItems.Add(inItem);
		if (_GridManager != null)
			_GridManager.PlaceItem(inItem);
	}

	public List<WellFarmItem> GetWellFarmItemList()
	{
		List<WellFarmItem> wells = new List<WellFarmItem>();
		foreach (FarmItem item in mFarmItems)
		{
			if (item != null && item is WellFarmItem)
				wells.Add((WellFarmItem)item);
		}
		return wells;
	}

	public void PlayActionSFX(string inActionName, string inStatus)
	{
		if (_ActionSFX == null)
			return;
		foreach (ActionSFX sfx in _ActionSFX)
		{
			if (sfx._ActionName == inActionName)
				SnChannel.Play(sfx._Clip, "SFX_Pool", true);
		}
	}
}
