/// <summary>
/// A required item's quantity and ID; both are nullable, so either may be left unset.
/// </summary>
public class CraftTraptionsRequiredItem
{
	public int? Quantity;
	public int? ItemID;
}
