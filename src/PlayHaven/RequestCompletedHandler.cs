/*
 * Callback signature taking only the integer ID of the request.
 */
namespace PlayHaven {
	public delegate void RequestCompletedHandler (int requestId);
}
