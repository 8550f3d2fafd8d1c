/// <summary>
/// Callback signature taking a success flag and a PendingReceiptInfo.
/// </summary>
public delegate void OnValidationDone(bool success, PendingReceiptInfo receiptInfo);
