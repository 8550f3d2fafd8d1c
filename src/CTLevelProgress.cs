/*
 * Loads CraftTraptions level settings from an XML resource and a pair-data record into one object
 * kept across scenes, and stores star counts, high scores and the last level played. Awake picks
 * the store once: pair data when RsResourceManager has a last level, PlayerPrefs otherwise. The
 * static save and get methods follow that choice and reach the data through the shared instance.
 * pIsReady turns true only after both loads started in Start have arrived, and the static getters
 * return defaults until then. The object also shows the members-only dialog and finds hint data by
 * item ID.
 */
using System;
using UnityEngine;

public class CTLevelProgress : KAMonoBase
{
	/// <summary>
	/// Keys join a prefix and the level number, so the stars for level 4 sit under "CTLevel-4" and
	/// its score under "HighScore-4".
	/// </summary>
	public const string mLevelKey = "CTLevel-";
	public const string mHighScoreKey = "HighScore-";
	public const string mLastLevelPlayedKey = "LastLevel";
	public int _PairDataID = 3569;
	public int _MaxMissionVisitedCount = 1;
	public string _DataURL = "CraftTraptionsData.xml";

	public CraftTraptionsHintData[] _CraftTraptionsHintData;
	public LocaleString _NonMemberText = new LocaleString("This is available to members only. Do you want to become a member?");

	//AUDIO
	public AudioClip _LockedVO;

	//GUI COLOR MASK
	public Color _MaskColor = new Color(0.500f, 0.5f, 0.5f, 0.5f);

	PairData mPairData;
	/// <summary>
	/// Static, and set only by the first Awake, so every later instance and static call uses the
	/// same store.
	/// </summary>
	static bool mSaveToPlayerProfile;
	int mCurrentLevel;
	bool mFromPenguinHQ;
	CraftTraptionsData mCraftTraptionsData;
	bool mMissionLevel;

	protected GameObject mUiGenericDB;

	static CTLevelProgress mInstance = null;
	
	public PairData pPairData
	{
		get { return mPairData; }
		set { mPairData = value; }
	}
	
	public int pCurrentLevel
	{
		get { return mCurrentLevel; }
		set { mCurrentLevel = value; }
	}

	public bool pFromPenguinHQ
	{
		get { return mFromPenguinHQ; }
		set { mFromPenguinHQ = value; }
	}
	
	public CraftTraptionsData pCraftTraptionsData
	{
		get { return mCraftTraptionsData; }
		set { mCraftTraptionsData = value; }
	}

	public bool pMissionLevel
	{
		get { return mMissionLevel; }
		set { mMissionLevel = value; }
	}

	public static CTLevelProgress pInstance
	{
		get { return mInstance; }
	}

	/// <summary>
	/// An XML load error clears the level data, so after one the instance stays not ready.
	/// </summary>
	public static bool pIsReady
	{
		get
		{
			if (mInstance != null && mInstance.mPairData != null && mInstance.pCraftTraptionsData != null)
			{
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// The first instance becomes the shared one and survives scene loads; any later copy destroys
	/// its own object.
	/// </summary>
	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
			mSaveToPlayerProfile = !String.IsNullOrEmpty(RsResourceManager.pLastLevel);
			mFromPenguinHQ = true;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		PairData.Load(_PairDataID, OnPairDataLoaded);
		RsResourceManager.Load(_DataURL, XmlLoadEventHandler);
	}

	void OnPairDataLoaded(PairData pData, object inUserData)
	{
		mPairData = pData;
	}

	/// <summary>
	/// The level value indexes LevelData directly, so it must be a valid index. Tutorial levels
	/// pass at once; otherwise each required item must be held in at least its quantity, e.g.
	/// needing 2 with 1 held returns false. With no level data or no inventory instance the check
	/// passes.
	/// </summary>
	public bool CheckItemAvailability(int level)
	{
		if(mCraftTraptionsData != null)
		{
			CraftTraptionsLevelData LevelData = mCraftTraptionsData.LevelData[level];

			if(LevelData.Tutorial == true)
				return true;

			if(LevelData.RequiredItems != null)
			{
				for(int i=0; i<LevelData.RequiredItems.Length; ++i)
				{
					int qty = LevelData.RequiredItems[i].Quantity.Value;
					int itemId = LevelData.RequiredItems[i].ItemID.Value;
					
					if(CommonInventoryData.pInstance != null)
					{
						int commonInvQty = CommonInventoryData.pInstance.GetQuantity(itemId);
						
						if(commonInvQty < qty)
						{						
							return false;
						}
					}
				}
			}
		}
		
		return true;
	}

	/// <summary>
	/// Each call builds a new upsell dialog whose close message calls CloseDialogBox on this
	/// object; the locked voice clip plays on VO_Pool when one is set.
	/// </summary>
	public void DisplayMembershipTextBox()
	{
		GameObject pfUiMemberUpsellDBMO = RsResourceManager.LoadAssetFromResources("PfUiMemberUpSellDBMO") as GameObject;
		mUiGenericDB = Instantiate(pfUiMemberUpsellDBMO) as GameObject;
		
		KAUIGenericDB GenericDB = mUiGenericDB.GetComponent<KAUIGenericDB>();
		GenericDB._MessageObject = gameObject;

		if(_LockedVO != null)
			SnChannel.Play(_LockedVO, "VO_Pool", true);

		GenericDB._CloseMessage = "CloseDialogBox";
		GenericDB.SetButtonVisibility(false, false, true, true); 
		
		GenericDB.SetPriority(5);
		
		GenericDB.SetExclusive(_MaskColor);
	}

	/// <summary>
	/// Undoes DisplayMembershipTextBox: stops the VO_Pool clip and destroys the dialog it built.
	/// </summary>
	public void CloseDialogBox()
	{
		SnChannel.StopPool("VO_Pool");

		if(mUiGenericDB != null)
		{
			Destroy(mUiGenericDB);
			mUiGenericDB = null;
		}
	}

	/// <summary>
	/// Example: a stored 2 with a new count of 1 is left alone, while 3 replaces it. Profile mode
	/// dereferences mInstance, so an instance must already exist.
	/// </summary>
	public static void Save(string inLevelNum, int numStarsCollected)
	{
		// Profile saves go through mPairData, which stays null until its load completes; until
		// then nothing is written.
		if (mSaveToPlayerProfile)
		{
			// Only a better star count is written; -1 as the default means any count of 0 or more
			// beats a missing entry, in either store.
			if (mInstance.mPairData != null && mInstance.mPairData.GetIntValue(mLevelKey + inLevelNum, -1) < numStarsCollected)
			{
				mInstance.mPairData.SetValueAndSave(mLevelKey + inLevelNum, numStarsCollected.ToString());
			}
		}
		else if(PlayerPrefs.GetInt(mLevelKey + inLevelNum, -1) < numStarsCollected)
		{
			PlayerPrefs.SetInt(mLevelKey + inLevelNum, numStarsCollected);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Keeps the best score only. The profile path reads a missing entry as -1, but
	/// PlayerPrefs.GetInt with no default reads 0, so a first PlayerPrefs score is stored only if
	/// it is above 0.
	/// </summary>
	public static void SaveHighScore(string inLevelNum, int highScore)
	{
		if (mSaveToPlayerProfile)
		{
			if (mInstance.mPairData != null && mInstance.mPairData.GetIntValue(mHighScoreKey + inLevelNum, -1) < highScore)
			{
				mInstance.mPairData.SetValueAndSave(mHighScoreKey + inLevelNum, highScore.ToString());
			}
		}
		else if(PlayerPrefs.GetInt(mHighScoreKey + inLevelNum) < highScore)
		{
			PlayerPrefs.SetInt(mHighScoreKey + inLevelNum, highScore);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// No comparison is made, so a lower level number replaces a higher one. In profile mode the
	/// write is skipped while the pair data is still loading.
	/// </summary>
	public static void SaveCurrentLevel(int inLevelNum)
	{
		if (mSaveToPlayerProfile)
		{
			if (mInstance.mPairData != null)
				mInstance.mPairData.SetValueAndSave(mLastLevelPlayedKey, inLevelNum.ToString()); 
		}
		else 
		{
			PlayerPrefs.SetInt(mLastLevelPlayedKey, inLevelNum);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Needs loaded data and a valid index into LevelData. Tutorial or flagged levels are open;
	/// otherwise a level opens once the one before it was reached, e.g. last played 2 opens levels
	/// up to 3, and nothing saved (-1) opens only level 0.
	/// </summary>
	public static bool IsUnlocked(int inLevelNum)
	{
		if (pIsReady == false) {
			return false;
		}
		
		CraftTraptionsLevelData[] levelData = mInstance.pCraftTraptionsData.LevelData;
		if(levelData != null)
		{
			if(levelData[inLevelNum].Tutorial || levelData[inLevelNum].Unlocked)
			{
				return true;
			}
		}

		if (GetLastLevelPlayed() + 1 >= inLevelNum) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns -1 when not ready or for a missing level, in either store.
	/// </summary>
	public static int GetStarsCollected(int inLevelNum)
	{
		if (pIsReady == false) {
			return -1;
		}
		
		if(mSaveToPlayerProfile)
			return mInstance.mPairData.GetIntValue(mLevelKey + inLevelNum.ToString(), -1);
		else
			return PlayerPrefs.GetInt(mLevelKey + inLevelNum, -1);
	}
	
	/// <summary>
	/// -1 means not ready or nothing saved yet; IsUnlocked adds 1 to it.
	/// </summary>
	public static int GetLastLevelPlayed()
	{
		if (pIsReady == false) {
			return -1;
		}
		
		if(mSaveToPlayerProfile)
		{
			return mInstance.mPairData.GetIntValue(mLastLevelPlayedKey, -1);
		}
		else 		
			return PlayerPrefs.GetInt(mLastLevelPlayedKey, -1);
	}

	public static int GetHighScore(int inLevelNum)
	{
		int highScore = 0;

		if(pIsReady)
		{
			if(mSaveToPlayerProfile)
				highScore = mInstance.mPairData.GetIntValue(mHighScoreKey + inLevelNum.ToString(), 0);
			else
				highScore = PlayerPrefs.GetInt(mHighScoreKey + inLevelNum);
		}

		return highScore;
	}
	
	/// <summary>
	/// Unity's null check treats the destroyed object as null once it is destroyed, letting a later
	/// instance claim the slot in Awake.
	/// </summary>
	public static void Destroy()
	{
		if(mInstance != null)
		{
			Destroy(mInstance.gameObject);
		}
	}

	/// <summary>
	/// Only completion and error act. Completion deserializes the returned text as
	/// CraftTraptionsData onto the shared instance rather than this one; error clears it.
	/// </summary>
	public void XmlLoadEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject, object inUserdata=null)
	{
		switch(inEvent)
		{
			case RsResourceLoadEvent.COMPLETE:
				UtDebug.Log(">>> Loaded :" + inURL);
			
				if(inObject != null)
				{
					System.IO.StringReader r = new System.IO.StringReader((string)inObject);

					using(r)
					{
						System.Xml.Serialization.XmlSerializer xmlSer = new System.Xml.Serialization.XmlSerializer(typeof(CraftTraptionsData));

						CTLevelProgress.pInstance.pCraftTraptionsData = xmlSer.Deserialize(r) as CraftTraptionsData;
					}
				}
				break;
			case RsResourceLoadEvent.ERROR:
				CTLevelProgress.pInstance.pCraftTraptionsData = null;
				UtDebug.LogError("CraftTraptions data missing!!!");
				break;
		}	
	}

	/// <summary>
	/// Returns the first entry with a matching item ID; otherwise an error is logged and null
	/// returned.
	/// </summary>
	public CraftTraptionsHintData GetCraftTraptionHintData(int itemID)
	{
		if(_CraftTraptionsHintData != null)
		{
			for(int i=0; i<_CraftTraptionsHintData.Length; ++i)
			{
				if(_CraftTraptionsHintData[i]._ItemID == itemID)
				{
					return _CraftTraptionsHintData[i];
				}
			}

			UtDebug.LogError("Item ID not found in CraftTraptions Hint Data " + gameObject.name + ", ItemID" + itemID);
								
			return null;
		}
		else
		{
			UtDebug.LogError("CraftTraptions Hint data not setup: " + gameObject.name);
		}
		return null;
	}

	public int GetNumLevels()
	{
		int num = 0;

		if(pCraftTraptionsData != null && pCraftTraptionsData.LevelData != null)
		{
			num = pCraftTraptionsData.LevelData.Length;
		}

		return num;
	}

	/// <summary>
	/// Needs the XML data loaded. The current scene's mission entry is open to members, when it
	/// skips the membership check, or when its required item is owned; a scene not in the list
	/// counts as locked.
	/// </summary>
	public bool IsMissionLevelLocked()
	{
		for(int i=0; i<CTLevelProgress.pInstance.pCraftTraptionsData.MissionLevel.Length; ++i)
		{
			if(CTLevelProgress.pInstance.pCraftTraptionsData.MissionLevel[i].LevelName == RsResourceManager.pCurrentLevel)
			{
				if(SubscriptionInfo.pIsMember || !CTLevelProgress.pInstance.pCraftTraptionsData.MissionLevel[i].CheckMembership || HasRequiredItem(CTLevelProgress.pInstance.pCraftTraptionsData.MissionLevel[i].RequiredItem))
				{
					return false;
				}

				return true;
			}
		}

		return true;
	}

	/// <summary>
	/// Checks the common inventory first, then ParentData.
	/// </summary>
	public bool HasRequiredItem(int itemID)
	{
		bool has = (CommonInventoryData.pInstance.FindItem(itemID) != null);

		if(has == false)
			has = ParentData.pInstance.HasItem(itemID);

		return has;
	}

	/// <summary>
	/// An unplayed level 0 gives -1 in either store.
	/// </summary>
	public bool HasPlayedTutorial()
	{
		return GetStarsCollected(0) >= 0;
	}
}
