/*
 * Tests the level-progress component of the Puzzle scene, driving it both through typed console
 * commands and through its static methods. Each test starts from Scene.Load, which gives a fresh
 * data folder and server account, so no test sees another's progress. The tests also check which
 * store gets the progress. Loading Puzzle directly sends it to PlayerPrefs. Entering Puzzle from
 * Battle sends it to server pair data 3569. The remaining tests cover required items, the
 * members-only lock, hint lookup, the members-only dialog and a failed data load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	/// <summary>
	/// True when the host's log contains the given line; used to read command replies and error
	/// messages.
	/// </summary>
	static bool Logged(string inLine) { return EngineHost.Log.Contains(inLine); }

	[Fact]
	public void CtCompleteRecordsTheLevelsStarsAndLastLevelAndNeedsTheCount()
	{
		Scene.Load("Puzzle");
		// The argument is the star count, not the level: the command records it against level 2
		// and sets level 2 as the last level played.
		EngineHost.Type("ct complete 2");
		Assert.True(Logged("Level completed with 2 stars."));
		Assert.Equal(2, CTLevelProgress.GetStarsCollected(2));
		Assert.Equal(2, CTLevelProgress.GetLastLevelPlayed());
		// Without the star count the command is rejected with its own usage message.
		EngineHost.Type("ct complete");
		Assert.True(Logged("error in command. Usage : ct complete x. where x is num of stars earned."));
	}

	[Fact]
	public void CtUnlockLockAndResetFollowTheUnlockRule()
	{
		Scene.Load("Puzzle");
		// On a fresh save only level 0 is unlocked.
		Assert.True(CTLevelProgress.IsUnlocked(0));
		Assert.False(CTLevelProgress.IsUnlocked(1));
		EngineHost.Type("ct unlock 5");
		Assert.True(CTLevelProgress.IsUnlocked(5));
		// Locking level 5 relocks only that level; level 4, opened by the unlock above, stays
		// unlocked.
		EngineHost.Type("ct lock 5");
		Assert.False(CTLevelProgress.IsUnlocked(5));
		Assert.True(CTLevelProgress.IsUnlocked(4));
		// After reset, levels up to 2 read as unlocked and level 3 does not, while level 0 stays
		// open.
		EngineHost.Type("ct reset");
		Assert.True(CTLevelProgress.IsUnlocked(2));
		Assert.False(CTLevelProgress.IsUnlocked(3));
		Assert.True(CTLevelProgress.IsUnlocked(0));
		// A lock with no level number gives the general cheat-sheet error rather than a usage
		// line.
		EngineHost.Type("ct lock");
		Assert.True(Logged("error in command. Please refer to cheat sheet."));
	}

	[Fact]
	public void HelpListsEachCommandAndAnUnknownCommandIsNamed()
	{
		Scene.Load("Puzzle");
		EngineHost.Type("help");
		Assert.True(Logged("ct"));
		// The reply names only the first word, so the argument plays no part in the message.
		EngineHost.Type("foo 1");
		Assert.True(Logged("Unknown command: foo"));
	}

	[Fact]
	public void WithNoPreviousSceneProgressGoesToPlayerPrefsAndLastsAcrossRuns()
	{
		Scene.Load("Puzzle");
		EngineHost.Type("ct complete 3");
		// Restart keeps the data folder, so the stars read back here come from PlayerPrefs saved
		// by the earlier run.
		Scene.Restart("Puzzle");
		Assert.Equal(3, CTLevelProgress.GetStarsCollected(2));
		Assert.Empty(GameServer.GetPairData(3569));
	}

	[Fact]
	public void EnteredFromAnotherSceneProgressGoesToThePairData()
	{
		// Battle is loaded first, then Puzzle; that previous scene is what routes saves to pair
		// data.
		Scene.Load("Puzzle", null, "Battle");
		EngineHost.Type("ct complete 1");
		// Pair data holds strings under "CTLevel-<level>" and "LastLevel", so one star for level 2
		// reads back as "1" and "2".
		Assert.Equal("1", GameServer.GetPairData(3569)["CTLevel-2"]);
		Assert.Equal("2", GameServer.GetPairData(3569)["LastLevel"]);
		// PlayerPrefs gives 0 for the unset key, showing nothing went to that store.
		Assert.Equal(0, PlayerPrefs.GetInt("CTLevel-2"));
	}

	[Fact]
	public void OnlyABetterStarCountOrHighScoreReplacesTheSavedOneInEitherStore()
	{
		// Both passes reload the scene, so each store starts empty.
		foreach (string from in new[] { null, "Battle" })
		{
			Scene.Load("Puzzle", null, from);
			CTLevelProgress.Save("1", 2);
			CTLevelProgress.Save("1", 1);
			CTLevelProgress.SaveHighScore("1", 500);
			CTLevelProgress.SaveHighScore("1", 300);
			// The later, lower values (1 star, 300 points) are ignored, leaving 2 and 500.
			Assert.Equal(2, CTLevelProgress.GetStarsCollected(1));
			Assert.Equal(500, CTLevelProgress.GetHighScore(1));
		}
	}

	[Fact]
	public void ScoresSavedBeforeThePairDataHasLoadedAreSkippedWithoutAnError()
	{
		Scene.Load("Battle");
		// No frame runs after this load, so the saves below happen before the pair data is ready.
		EngineHost.LoadScene("Puzzle");
		CTLevelProgress.Save("1", 2);
		CTLevelProgress.SaveHighScore("1", 500);
		CTLevelProgress.SaveCurrentLevel(1);
		// A frame later the pair data is still empty: the early saves were dropped, not queued.
		EngineHost.Frame();
		Assert.Empty(GameServer.GetPairData(3569));
		EngineHost.Type("ct complete 1");
		Assert.Equal("1", GameServer.GetPairData(3569)["CTLevel-2"]);
	}

	[Fact]
	public void TheTutorialCountsAsPlayedOnceLevel0IsSavedInEitherStore()
	{
		foreach (string from in new[] { null, "Battle" })
		{
			Scene.Load("Puzzle", null, from);
			Assert.False(CTLevelProgress.pInstance.HasPlayedTutorial());
			// Saving level "0" with zero stars is enough to count the tutorial as played.
			CTLevelProgress.Save("0", 0);
			Assert.True(CTLevelProgress.pInstance.HasPlayedTutorial());
		}
	}

	[Fact]
	public void ALevelsRequiredItemsAreCheckedAgainstTheInventory()
	{
		Scene.Load("Puzzle");
		CTLevelProgress progress = CTLevelProgress.pInstance;
		Assert.True(progress.CheckItemAvailability(0));
		// Level 3 needs two of item 8001; the one added next still fails the check.
		Assert.False(progress.CheckItemAvailability(3));
		GameServer.AddItem(8001, 1);
		Assert.False(progress.CheckItemAvailability(3));
		GameServer.AddItem(8001, 1);
		Assert.True(progress.CheckItemAvailability(3));
	}

	[Fact]
	public void AMissionLevelIsLockedForANonMemberWithoutItsItem()
	{
		Scene.Load("Puzzle");
		CTLevelProgress progress = CTLevelProgress.pInstance;
		Assert.True(progress.IsMissionLevelLocked());
		// A parent item 8002 lifts the lock for a non-member.
		GameServer.AddParentItem(8002);
		Assert.False(progress.IsMissionLevelLocked());

		Scene.Load("Puzzle");
		GameServer.SetMembership(true);
		Assert.False(CTLevelProgress.pInstance.IsMissionLevelLocked());
		// After switching to Battle the lock is reported again despite membership.
		EngineHost.LoadScene("Battle");
		Assert.True(CTLevelProgress.pInstance.IsMissionLevelLocked());
	}

	[Fact]
	public void HintDataIsFoundByItem()
	{
		Scene.Load("Puzzle");
		Assert.Equal(8002, CTLevelProgress.pInstance.GetCraftTraptionHintData(8002)._ItemID);
		// An item with no hint entry gives null, not an error.
		Assert.Null(CTLevelProgress.pInstance.GetCraftTraptionHintData(1));
	}

	[Fact]
	public void TheMembersOnlyDialogOpensAndItsCloseButtonClosesIt()
	{
		Scene.Load("Puzzle");
		CTLevelProgress.pInstance.DisplayMembershipTextBox();
		// The dialog's widgets only appear after a frame.
		EngineHost.Frame();
		Assert.Equal(new[] { "TxtDialog", "OKBtn", "CloseBtn" }, Ui.Shown().Select(w => w.name));
		Assert.NotNull(KAUI.pExclusiveUI);
		Assert.True(Ui.Press("CloseBtn"));
		Assert.Empty(Ui.Shown());
	}

	[Fact]
	public void AFailedDataLoadLeavesTheProgressNotReady()
	{
		// The change runs before the scene starts, pointing the data file at a missing path.
		Scene.Load("Puzzle", () => GameObject.Find("PfCTLevelProgress").GetComponent<CTLevelProgress>()._DataURL = "Missing.xml");
		Assert.False(CTLevelProgress.pIsReady);
		// With no data even level 0 reads as locked, and star lookups return -1.
		Assert.False(CTLevelProgress.IsUnlocked(0));
		Assert.Equal(-1, CTLevelProgress.GetStarsCollected(0));
		Assert.True(Logged("Error: CraftTraptions data missing!!!"));
	}
}
