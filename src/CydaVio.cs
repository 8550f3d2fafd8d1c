/// <summary>
/// Holds static window and input state: two events, each created with a built-in handler already
/// attached, plus public screen-size and full-screen fields that isAppFullScreen reads.
/// </summary>
public class CydaVio
{
	public delegate void ResizeWindow (int width, int height, bool fullScreen);	
	
	/// <summary>
	/// Starting with OnWindowResized attached means invoking the event does not hit null while that
	/// handler stays subscribed.
	/// </summary>
	public static event CydaVio.ResizeWindow OnWindowResize = new ResizeWindow (OnWindowResized);
	
	public delegate void PhysicalKey (string key);
	
	/// <summary>
	/// Preset with OnPhysicalKeyUp for the same non-null reason.
	/// </summary>
	public static event CydaVio.PhysicalKey OnPhysicalKey = new PhysicalKey (OnPhysicalKeyUp);
	
	public static int _ScreenWidth;
		
	public static int _ScreenHeight;
	
	public static bool _IsWinSizeChanged = false;
	
	/// <summary>
	/// Starts true, so isAppFullScreen reports full screen until code assigns this field.
	/// </summary>
	public static bool _IsWinFullScreen = true;

	#region Public Interface	
	public static void OpenURLAsync (string url)
	{
	}
	
	public static void RegisterTrueKeyPressed ()
	{
	}
	
	public static void RegisterWindowResizeCall ()
	{
	}
	
	public static void ShowSystemCursor ()
	{
	}
	
	public static void HideSystemCursor ()
	{		 
	}
	
	public static bool IsWWWConnected ()
	{
		return true;	
	}
	
	
	public static bool isAppFullScreen ()
	{	
		return _IsWinFullScreen;
	}
	
	#endregion
	
	#region Win Events
	
	private static void OnPhysicalKeyUp (string key)
	{
	}
	
	public static void OnWindowResized (int width, int height, bool fullScreen)
	{
	}

	#endregion
}
