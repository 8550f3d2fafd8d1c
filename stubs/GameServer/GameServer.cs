// Stand-in for the game's server: it keeps one player's account in memory and answers the game's
// client classes from it. It reports no membership and no purchase; only a test's own call sets one.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameServer
{
	static readonly Dictionary<int, Dictionary<string, string>> mPairData = new Dictionary<int, Dictionary<string, string>>();
	static readonly Dictionary<int, int> mInventory = new Dictionary<int, int>();
	static readonly HashSet<int> mParentItems = new HashSet<int>();
	static readonly Dictionary<int, ItemPosition> mPositions = new Dictionary<int, ItemPosition>();
	static readonly Dictionary<int, StoreItem> mStoreItems = new Dictionary<int, StoreItem>();
	static readonly Dictionary<int, int> mRanks = new Dictionary<int, int>();
	static readonly HashSet<string> mTutorials = new HashSet<string>();
	static readonly Dictionary<int, Pet> mPets = new Dictionary<int, Pet>();
	static int mCurrentPetID;
	static readonly List<Action> mAnswers = new List<Action>();
	static Connection mConnection;
	static bool mIsMember;
	static int mGems;
	static int mCoins;

	/// <summary>An item placed in one of the player's rooms.</summary>
	public class ItemPosition
	{
		public int ID;
		public int ItemID;
		public string Room;
		public int? Uses;
		public DateTime LastModified;
	}

	/// <summary>An item the store sells: what a speed-up costs in gems and how many uses it holds at most.</summary>
	public class StoreItem
	{
		public int SpeedUpCost;
		public int MaxUses;
	}

	/// <summary>A pet the player raises: its stage, skill levels by name and equipped skills' slots by name.</summary>
	public class Pet
	{
		public int ID;
		public string Name;
		public int PetTypeID;
		public int Stage;
		public Dictionary<string, float> Skills = new Dictionary<string, float>();
		public Dictionary<string, int> EquippedSkills = new Dictionary<string, int>();
	}

	/// <summary>Delivers the answers to requests sent in one frame on a later frame, as the network would.</summary>
	class Connection : MonoBehaviour
	{
		void Update()
		{
			List<Action> answers = new List<Action>(mAnswers);
			mAnswers.Clear();
			foreach (Action answer in answers) answer();
		}
	}

	/// <summary>A request whose answer comes on a later frame.</summary>
	public static void Send(Action inAnswer)
	{
		if (mConnection == null)
		{
			mConnection = new GameObject("GameServerConnection").AddComponent<Connection>();
			UnityEngine.Object.DontDestroyOnLoad(mConnection);
		}
		mAnswers.Add(inAnswer);
	}

	public static void Reset()
	{
		mAnswers.Clear();
		mPositions.Clear();
		mStoreItems.Clear();
		mRanks.Clear();
		mTutorials.Clear();
		mPets.Clear();
		mCurrentPetID = 0;
		mGems = mCoins = 0;
		mPairData.Clear();
		mInventory.Clear();
		mParentItems.Clear();
		mIsMember = false;
	}

	/// <summary>A copy of the pairs saved under this id.</summary>
	public static Dictionary<string, string> GetPairData(int inPairID)
	{
		return mPairData.TryGetValue(inPairID, out Dictionary<string, string> pairs) ? new Dictionary<string, string>(pairs) : new Dictionary<string, string>();
	}

	public static void SetPairData(int inPairID, string inKey, string inValue)
	{
		if (!mPairData.ContainsKey(inPairID)) mPairData[inPairID] = new Dictionary<string, string>();
		mPairData[inPairID][inKey] = inValue;
	}

	public static int GetItemQuantity(int inItemID)
	{
		return mInventory.TryGetValue(inItemID, out int quantity) ? quantity : 0;
	}

	public static void AddItem(int inItemID, int inQuantity) { mInventory[inItemID] = GetItemQuantity(inItemID) + inQuantity; }

	public static bool ParentHasItem(int inItemID) { return mParentItems.Contains(inItemID); }

	public static void AddParentItem(int inItemID) { mParentItems.Add(inItemID); }

	public static bool IsMember { get { return mIsMember; } }

	public static void SetMembership(bool inIsMember) { mIsMember = inIsMember; }

	public static int Gems { get { return mGems; } }

	public static int Coins { get { return mCoins; } }

	public static void AddGems(int inGems) { mGems += inGems; }

	public static DateTime Now { get { return DateTime.UtcNow; } }

	public static ItemPosition GetPosition(int inPositionID)
	{
		return mPositions.TryGetValue(inPositionID, out ItemPosition position) ? position : null;
	}

	public static void AddPosition(ItemPosition inPosition) { mPositions[inPosition.ID] = inPosition; }

	public static void AddStoreItem(int inItemID, StoreItem inItem) { mStoreItems[inItemID] = inItem; }

	/// <summary>
	/// Fills a placed item to its most uses for the speed-up cost in gems: "Success", or
	/// "InvalidItem" for an item or place it does not know, or "InsufficientCash".
	/// </summary>
	public static string SpeedUpItem(int inItemID, int inPositionID, out int outUses)
	{
		outUses = 0;
		ItemPosition position = GetPosition(inPositionID);
		if (!mStoreItems.TryGetValue(inItemID, out StoreItem item) || position == null || position.ItemID != inItemID) return "InvalidItem";
		if (mGems < item.SpeedUpCost) return "InsufficientCash";
		mGems -= item.SpeedUpCost;
		position.Uses = outUses = item.MaxUses;
		position.LastModified = Now;
		return "Success";
	}

	public static int GetRank(int inRankType) { return mRanks.TryGetValue(inRankType, out int rank) ? rank : 1; }

	public static void SetRank(int inRankType, int inRank) { mRanks[inRankType] = inRank; }

	public static bool IsTutorialComplete(string inKey) { return mTutorials.Contains(inKey); }

	public static void SetTutorialComplete(string inKey, bool inComplete)
	{
		if (inComplete) mTutorials.Add(inKey);
		else mTutorials.Remove(inKey);
	}

	/// <summary>The pet the player has out, or 0 for none.</summary>
	public static int CurrentPetID { get { return mCurrentPetID; } set { mCurrentPetID = value; } }

	/// <summary>A copy of the pet saved under that id, or null.</summary>
	public static Pet GetPet(int inPetID)
	{
		if (!mPets.TryGetValue(inPetID, out Pet pet)) return null;
		return new Pet { ID = pet.ID, Name = pet.Name, PetTypeID = pet.PetTypeID, Stage = pet.Stage, Skills = new Dictionary<string, float>(pet.Skills), EquippedSkills = new Dictionary<string, int>(pet.EquippedSkills) };
	}

	public static void SavePet(Pet inPet) { mPets[inPet.ID] = inPet; }
}
