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
	static readonly List<Action> mAnswers = new List<Action>();
	static Connection mConnection;
	static bool mIsMember;
	static int mGems;
	static int mCoins;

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
}
