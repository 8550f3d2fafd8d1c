public class UtUtilities
{
	public static bool IsConnectedToWWW()
	{
		return CydaVio.IsWWWConnected();
	}
}
