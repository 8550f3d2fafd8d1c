/// <summary>
/// The on-screen joystick that moves the avatar on touch screens; active while it shows.
/// </summary>
public class UiJoystick : KAUI
{
	static UiJoystick mInstance = null;

	public static UiJoystick pInstance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		mInstance = this;
	}

	public bool IsActive()
	{
		return GetVisibility();
	}
}
