/*
 * Callback signature taking a request ID and an Error object.
 */
namespace PlayHaven {
	public delegate void ErrorHandler (int requestId, Error error );
}
