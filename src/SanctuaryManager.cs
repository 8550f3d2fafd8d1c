using UnityEngine;

/// <summary>
/// The sanctuary of the player's pets: the pet out now, loaded from the server, and its dragon in
/// the scene.
/// </summary>
public class SanctuaryManager : KAMonoBase
{
	public Vector3 _PicturePositionOffset = new Vector3(0, 1, 3);
	public Vector3 _PictureLookAtOffset = new Vector3(0, 1, 0);
	public SanctuaryPet _CurPetInstance;

	static SanctuaryManager mInstance = null;
	static RaisedPetData mCurPetData = null;

	public static SanctuaryManager pInstance
	{
		get { return mInstance; }
	}

	public static RaisedPetData pCurPetData
	{
		get { return mCurPetData; }
	}

	public static int pCurrentPetType
	{
		get { return mCurPetData != null ? mCurPetData.PetTypeID : 0; }
	}

	public static SanctuaryPet pCurPetInstance
	{
		get { return mInstance != null ? mInstance._CurPetInstance : null; }
	}

	void Awake()
	{
		mInstance = this;
		mCurPetData = RaisedPetData.Load(GameServer.CurrentPetID);
	}
}
