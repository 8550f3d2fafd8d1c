/*
 * Wraps one pair ID's key and value strings from GameServer. Load builds the wrapper and calls the
 * handler at once, the getters fall back to a default, and SetValueAndSave writes both the local
 * dictionary and the server.
 */
using System.Collections.Generic;

/// <summary>
/// Key and value pairs the server keeps for the player under a pair id.
/// </summary>
public class PairData
{
	int mPairID;
	Dictionary<string, string> mValues;

	PairData(int inPairID, Dictionary<string, string> inValues)
	{
		mPairID = inPairID;
		mValues = inValues;
	}

	public static void Load(int inPairID, PairDataEventHandler inHandler, object inUserData = null)
	{
		inHandler(new PairData(inPairID, GameServer.GetPairData(inPairID)), inUserData);
	}

	public int GetIntValue(string inKey, int inDefault)
	{
		string value;
		int result;
		// A missing key and a value that is not an integer, such as "abc", both give inDefault.
		if (mValues.TryGetValue(inKey, out value) && int.TryParse(value, out result))
			return result;
		return inDefault;
	}

	public string GetStringValue(string inKey, string inDefault)
	{
		string value;
		return mValues.TryGetValue(inKey, out value) ? value : inDefault;
	}

	public void SetValueAndSave(string inKey, string inValue)
	{
		mValues[inKey] = inValue;
		GameServer.SetPairData(mPairID, inKey, inValue);
	}
}
