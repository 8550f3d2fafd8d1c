/*
 * Callback signature passing a request ID with the Purchase it concerns.
 */
namespace PlayHaven {
	public delegate void PurchasePresentedTriggerHandler (int requestId, Purchase purchase );
}
