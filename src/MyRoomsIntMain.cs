/// <summary>
/// The room the player is in.
/// </summary>
public class MyRoomsIntMain : KAMonoBase
{
	public string _RoomID = "Farm";

	static MyRoomsIntMain mInstance = null;
	bool mIsBuildMode;

	public static MyRoomsIntMain pInstance
	{
		get { return mInstance; }
	}

	public string pCurrentRoomID
	{
		get { return _RoomID; }
	}

	public bool pIsBuildMode
	{
		get { return mIsBuildMode; }
		set { mIsBuildMode = value; }
	}

	protected virtual void Awake()
	{
		// Each Awake overwrites the static, so pInstance is the room that woke last; a subclass
		// overriding Awake must call this, or pInstance stays unset.
		mInstance = this;
	}
}
