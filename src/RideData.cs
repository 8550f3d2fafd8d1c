/// <summary>
/// A ride's data, handed to RideDataEventHandler.
/// </summary>
public class RideData
{
}
