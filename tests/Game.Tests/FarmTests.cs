using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FarmTests
{
	/// <summary>
	/// The number is appended as is, so 1 gives "PfWell01" and 10 would give "PfWell010".
	/// </summary>
	static WellFarmItem Well(int inNumber) { return Scene.Find<WellFarmItem>("PfWell0" + inNumber); }

	/// <summary>The example's farm, played until the player's ranks have loaded.</summary>
	static void Farm(Action inChange = null)
	{
		Scene.Load("Farm", inChange);
		EngineHost.Frames(4);
	}

	static string[] Menu(WellFarmItem inWell)
	{
		Scene.Click(inWell.transform.position);
		// Clicking the well opens its menu. Only widgets parented to this well's pUI are counted,
		// so other shown widgets never appear in the result.
		return Ui.Shown().Where(w => w.transform.parent == inWell.pUI.transform).Select(w => w.name).ToArray();
	}

	static string[] Buttons() { return Ui.Shown().Where(w => w.name.StartsWith("Btn")).Select(w => w.name).ToArray(); }

	[Fact]
	public void FarmLockCellsLocksTheEmptyCellsForGoodAndNeedsASubcommand()
	{
		Farm();
		EngineHost.Type("Farm LockCells");
		Assert.Contains("Cleared the cells!!", EngineHost.Log);
		Scene.Restart("Farm");
		// After a restart the first three cells are still unlocked and the last three are still
		// locked, so the lock lasts across runs.
		Assert.Equal(new[] { true, true, true, false, false, false }, Scene.Find<FarmGridManager>("PfFarmGridManager")._Cells.Select(c => c._IsUnlocked));
		EngineHost.Type("Farm");
		Assert.Contains("Error!! Wrong inputs", EngineHost.Log);
	}

	[Fact]
	public void TheWellFillsEachIntervalCountingTimeAwayUpToItsRanksCapacity()
	{
		Farm(() => GameServer.SetTutorialComplete("FarmStoreTutorial", false));
		WellFarmItem well = Well(1);
		Assert.Equal("3/5", well.GetStatusText());
		Assert.Equal(new[] { "Status" }, Menu(well));
		KAWidget status = well.pUI.FindItem("Status");
		Assert.Equal("3/5", status._Text);
		float progress = status._ProgressLevel;
		EngineHost.Frames(30);
		// Thirty frames add 0.2 to the bar. The check uses two decimal places so frame rounding
		// does not fail it.
		Assert.Equal(progress + 0.2f, status._ProgressLevel, 2);
		EngineHost.Frames(60);
		Assert.Equal(4, well.pWellWaterLevel);
		EngineHost.Frames(600);
		// The further 600 frames span several intervals, but the level stops at the capacity of 5.
		Assert.Equal(5, well.pWellWaterLevel);
		Assert.Equal("5/5", well.GetContextData("Status")._DisplayName._Text);
	}

	[Fact]
	public void TheCapacityComesFromTheRateOfTheFarmRank()
	{
		foreach (int rank in new[] { 1, 3 })
		{
			Farm(() => GameServer.SetRank((int)RankingType.FARM, rank));
			EngineHost.Frames(300);
			// At rank 1 both capacity and level are 3. At rank 3 both are expected to be 0.
			Assert.Equal(rank == 1 ? 3 : 0, Well(1).pWellMaxCapacity);
			Assert.Equal(rank == 1 ? 3 : 0, Well(1).pWellWaterLevel);
		}
	}

	[Fact]
	public void RefillSpendsTheGemsAndFillsTheWellAndTooFewGemsSpendNothing()
	{
		Farm();
		Menu(Well(1));
		Assert.True(Ui.Press("Refill"));
		EngineHost.Frames(3);
		Assert.Equal(5, Well(1).pWellWaterLevel);
		// The player starts with 20 gems, so the refill costs 5 and leaves 15 on the server and in
		// Money.
		Assert.Equal(15, GameServer.Gems);
		Assert.Equal(15, Money.pCashCurrency);

		Farm(() => GameServer.AddGems(-17));
		Menu(Well(1));
		Assert.True(Ui.Press("Refill"));
		EngineHost.Frames(3);
		Assert.Equal(3, Well(1).pWellWaterLevel);
		// 20 - 17 leaves 3 gems, too few for the 5-gem refill, so nothing is spent and the level
		// stays 3.
		Assert.Equal(3, GameServer.Gems);
	}

	[Fact]
	public void TheWellsMenuFollowsItsRules()
	{
		Farm(() => UnityEngine.Object.Destroy(GameObject.Find("PfWell02")));
		Assert.Equal(new[] { "Refill" }, Menu(Well(1)));

		Farm(() => GameServer.SetTutorialComplete("FarmPlantTutorial", false));
		Assert.Equal(new[] { "Status" }, Menu(Well(1)));

		Farm();
		// The order of the entries is part of the check.
		Assert.Equal(new[] { "Pack Away", "Destroy", "Refill" }, Menu(Well(2)));
		// Once the water tutorial is complete, Refill drops out of well 2's menu.
		Farm(() => GameServer.SetTutorialComplete("FarmWaterTutorial", true));
		Assert.Equal(new[] { "Pack Away", "Destroy" }, Menu(Well(2)));
	}

	[Fact]
	public void TheWaterTutorialLeadsToTheWellsAndEndsWithDone()
	{
		Farm();
		Assert.Equal(new[] { "BtnNext" }, Buttons());
		Assert.True(Ui.Press("BtnNext"));
		// Next marks both wells yellow and leaves the crop green.
		Assert.Equal(Color.yellow, Well(1).GetComponent<Renderer>().material.color);
		Assert.Equal(Color.yellow, Well(2).GetComponent<Renderer>().material.color);
		Assert.Equal(Color.green, GameObject.Find("PfCrop").GetComponent<Renderer>().material.color);
		Assert.Empty(Buttons());
		Menu(Well(2));
		Assert.Empty(Buttons());
		Assert.True(Ui.Press("Refill"));
		Assert.Equal(new[] { "BtnDone" }, Buttons());
		Assert.True(Ui.Press("BtnDone"));
		Assert.Empty(Ui.Shown());
		Assert.True(TutorialManager.HasTutorialPlayed("FarmWaterTutorial"));

		// With the plant tutorial unfinished, the water tutorial does not start.
		Farm(() => GameServer.SetTutorialComplete("FarmPlantTutorial", false));
		Assert.Empty(Ui.Shown());
		Assert.Null(InteractiveTutManager._CurrentActiveTutorialObject);
	}
}
