/// <summary>
/// Reports a speed-up's outcome: Success mirrors Status, and Amount holds the uses granted or 0.
/// </summary>
public class SetSpeedUpItemResult
{
	public bool Success;
	public SetSpeedUpItemStatus Status;
	public int Amount;
}
