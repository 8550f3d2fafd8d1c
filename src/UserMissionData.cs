/// <summary>
/// The player's mission data, handed to UserMissionDataEventHandler.
/// </summary>
public class UserMissionData
{
}
