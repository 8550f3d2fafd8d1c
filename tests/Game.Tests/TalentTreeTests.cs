/*
 * Tests the talent tree screen opened from the TalentTree scene's journal button. The helpers find
 * widgets by object name and read their text or skill data. Open changes server pet 1 before the
 * scene starts, then presses the button. The tests cover the refusal messages, building slots from
 * saved skill levels, and spending points. They also check dragging skills into the active slots,
 * auto-fill with reset, and what closing saves to the server.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TalentTreeTests
{
	/// <summary>
	/// First throws when no object has that name, so a missing widget fails the test at once.
	/// </summary>
	static KAWidget Widget(string inName) { return EngineHost.Objects.First(o => o.name == inName).GetComponent<KAWidget>(); }

	static string Text(string inName) { return Widget(inName)._Text; }

	/// <summary>
	/// Each skill slot carries its skill state as user data.
	/// </summary>
	static UiTalentTree.DragonSkillUserData Skill(string inWidget) { return (UiTalentTree.DragonSkillUserData)Widget(inWidget).GetUserData(); }

	/// <summary>The example's sanctuary with the pet changed on the server first, and the journal's talent tree opened.</summary>
	static void Open(Action<GameServer.Pet> inChange = null)
	{
		// The change runs when the scene is built, so the tree reads the edited pet.
		Scene.Load("TalentTree", () =>
		{
			GameServer.Pet pet = GameServer.GetPet(1);
			if (inChange != null) inChange(pet);
			GameServer.SavePet(pet);
		});
		Assert.True(Ui.Press("BtnTalentTree"));
		EngineHost.Frame();
	}

	[Fact]
	public void WithNoPetOrAYoungPetAMessageShowsAndItsOkClosesTheScreen()
	{
		// A current pet id of 0 means no pet, which gives the no-dragon message.
		Scene.Load("TalentTree", () => GameServer.CurrentPetID = 0);
		Ui.Press("BtnTalentTree");
		Assert.Equal("You need dragon to open the talent page!", Text("TxtDialog"));
		Assert.True(Ui.Press("OKBtn"));
		Assert.Null(GameObject.Find("Dragon Confirmation"));
		Assert.False(Scene.Find<UiTalentTree>("PfUiTalentTree(Clone)").GetVisibility());

		// A child pet gets its own message, and no skill slots are shown.
		Open(p => p.Stage = (int)RaisedPetStage.CHILD);
		Assert.Equal("You need TEEN dragon atleast to open the talent page!", Text("TxtDialog"));
		Assert.DoesNotContain(Ui.Shown(), w => w.name.StartsWith("SkillSlot_"));
	}

	[Fact]
	public void OpeningBuildsTheTreeFromThePetsSavedLevels()
	{
		Open();
		// The default pet shows seven slots. It has Fire Blast at level 1, equipped in slot 1,
		// with 99 points.
		Assert.Equal(7, Ui.Shown().Count(w => w.name.StartsWith("SkillSlot_")));
		Assert.Equal(new Vector3(-70, 30, 0), Widget("SkillSlot_0").GetPosition());
		Assert.Equal("Fire Blast 1", Text("SkillSlot_0"));
		Assert.Equal("Fire Blast", Text("ActiveSkillSlot1"));
		Assert.Equal("Available Points: 99", Text("TxtPointsAvialable"));
		Assert.Equal("Ember", Text("TxtDragonName"));
		Assert.Equal("Level : 30", Text("TxtDragonLevel"));
		Assert.Equal(Money.pGameCurrency.ToString(), Text("TxtCoinCount"));
		// The adults-only cover stays on for a pet that is not adult.
		Assert.True(Widget("LockedAdultsOnlyBackground").gameObject.activeSelf);

		// An adult pet with Endurance at level 2 shows 97 points, two fewer than the default.
		Open(p => { p.Stage = (int)RaisedPetStage.ADULT; p.Skills["Endurance"] = 2; });
		Assert.Equal("Endurance 2", Text("SkillSlot_3"));
		Assert.Equal("Fire Blast", Text("SkillSlot_0"));
		Assert.Equal("Available Points: 97", Text("TxtPointsAvialable"));
		Assert.False(Widget("LockedAdultsOnlyBackground").gameObject.activeSelf);
	}

	[Fact]
	public void ClickingASkillSpendsPointsUnlocksDependentsSlotsItAndHoldingShowsItsTooltip()
	{
		Open();
		Assert.True(Ui.Press("SkillSlot_0"));
		Assert.Equal("Fire Blast 2", Text("SkillSlot_0"));
		// One press takes Fire Blast from 1 to 2 and costs two points, 99 to 97.
		Assert.Equal("Available Points: 97", Text("TxtPointsAvialable"));
		// Compared to three decimal places because the meter holds a float.
		Assert.Equal(3 / 40f, Widget("FireMeterOutline").FindChildItem("MeterBar")._ProgressLevel, 3);
		Assert.False(Skill("SkillSlot_4").pIsItemInteractive);
		Ui.Press("SkillSlot_3");
		// One level in slot 3 is not enough; the second press below unlocks slot 4.
		Assert.False(Skill("SkillSlot_4").pIsItemInteractive);
		Ui.Press("SkillSlot_3");
		Assert.True(Skill("SkillSlot_4").pIsItemInteractive);
		Ui.Press("SkillSlot_2");
		Assert.Equal("Inferno", Text("SkillSlot_2"));
		Ui.Press("SkillSlot_5");
		Assert.Equal("Swift", Text("ActiveSkillSlot2"));

		// The tooltip is not shown at once; it appears only after ten more frames of holding.
		Ui.Hold("SkillSlot_5", 10);
		Assert.False(Widget("SkillItemInfo").gameObject.activeSelf);
		EngineHost.Frames(10);
		Assert.Equal("Swift", Text("SkillItemInfo"));
		Assert.Equal("Flies faster.", Widget("SkillItemInfo").FindChildItem("Description").GetComponent<UILabel>().text);
		Ui.Release("SkillSlot_5");
		Assert.False(Widget("SkillItemInfo").gameObject.activeSelf);

		Open();
		UiTalentTree tree = Scene.Find<UiTalentTree>("PfUiTalentTree(Clone)");
		// With one point, the two-point upgrade is refused and nothing is spent.
		tree._AvailablePoints = 1;
		Ui.Press("SkillSlot_0");
		Assert.Equal("Fire Blast 1", Text("SkillSlot_0"));
		Assert.Equal(1, tree._AvailablePoints);
	}

	[Fact]
	public void DraggingAFullSkillToASlotEquipsItAndReleasingNearItsSlotPutsItBack()
	{
		// Swift starts at level 3 so it can be dragged.
		Open(p => p.Skills["Swift"] = 3);
		Assert.True(Ui.Drag("SkillSlot_5", "ActiveSkillSlot3"));
		Assert.Equal("Swift", Text("ActiveSkillSlot3"));
		// Moving between active slots clears the slot it came from.
		Assert.True(Ui.Drag("ActiveSkillSlot3", "ActiveSkillSlot2"));
		Assert.Equal("", Text("ActiveSkillSlot3"));
		Assert.Equal("Swift", Text("ActiveSkillSlot2"));
		// Dropping on its own slot keeps it there and removes the drag cursor object.
		Assert.True(Ui.Drag("ActiveSkillSlot2", "ActiveSkillSlot2"));
		Assert.Equal("Swift", Text("ActiveSkillSlot2"));
		Assert.Null(GameObject.Find("SkillSlot_5_Cursor"));
		Ui.Press("BtnClose");
		// The saved value is the active slot number, 2.
		Assert.Equal(2, GameServer.GetPet(1).EquippedSkills["Swift"]);
	}

	[Fact]
	public void AutoFillInvestsAlongTheTargetsDependenciesAndResetRefundsEverything()
	{
		Open();
		Ui.Press("BtnAutoFill");
		Assert.Equal("Fire Blast 3", Text("SkillSlot_0"));
		Assert.Equal("Inferno 3", Text("SkillSlot_2"));
		// Auto-fill raises Fire Blast and Inferno to level 3 and spends 11 points.
		Assert.Equal("Available Points: 88", Text("TxtPointsAvialable"));
		Ui.Press("BtnResetTree");
		Assert.Equal("Fire Blast 1", Text("SkillSlot_0"));
		Assert.Equal("Inferno", Text("SkillSlot_2"));
		Assert.Equal("Available Points: 99", Text("TxtPointsAvialable"));
		Assert.Equal("Fire Blast", Text("ActiveSkillSlot1"));
		Assert.Equal("", Text("ActiveSkillSlot2"));
	}

	[Fact]
	public void ClosingSavesChangedLevelsAndSlotsAndNothingWhenNothingChanged()
	{
		Open();
		Ui.Press("BtnClose");
		// Closing without changes leaves the next opening showing the same state.
		Reopen("Available Points: 99", "Swift", "Fire Blast", "");
		Ui.Press("SkillSlot_5");
		string swift = Text("SkillSlot_5");
		Ui.Press("BtnClose");
		GameServer.Pet pet = GameServer.GetPet(1);
		// Closing saved Swift at level 1 in slot 2, with Fire Blast still in slot 1.
		Assert.Equal(1, pet.Skills["Swift"]);
		Assert.Equal(1, pet.EquippedSkills["Fire Blast"]);
		Assert.Equal(2, pet.EquippedSkills["Swift"]);
		Assert.True(GameObject.Find("Swift").activeSelf);

		Reopen("Available Points: 98", swift, "Fire Blast", "Swift");
		// The pet is renamed on the server while the tree is open. Closing with no changes must
		// keep that name.
		pet.Name = "Renamed";
		GameServer.SavePet(pet);
		Ui.Press("BtnClose");
		Assert.Equal("Renamed", GameServer.GetPet(1).Name);
	}

	/// <summary>Opens the closed talent tree again and checks what it shows.</summary>
	static void Reopen(string inPoints, string inSkill, string inSlot1, string inSlot2)
	{
		// A frame after the press lets the reopened tree fill in its widgets.
		Ui.Press("BtnTalentTree");
		EngineHost.Frame();
		Assert.Equal(inPoints, Text("TxtPointsAvialable"));
		Assert.Equal(inSkill, Text("SkillSlot_5"));
		Assert.Equal(inSlot1, Text("ActiveSkillSlot1"));
		Assert.Equal(inSlot2, Text("ActiveSkillSlot2"));
	}
}
