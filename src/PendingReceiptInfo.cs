/// <summary>
/// A purchase receipt waiting to be checked, handed to OnValidationDone.
/// </summary>
public class PendingReceiptInfo
{
}
