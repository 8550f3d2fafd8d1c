/*
 * Callback signature taking a request ID and the DismissType for the dismissal.
 */
namespace PlayHaven {
	public delegate void DismissHandler (int requestId, DismissType dismissType );
}
