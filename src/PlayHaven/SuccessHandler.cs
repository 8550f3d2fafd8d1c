/*
 * Callback signature receiving just the integer request ID.
 */
namespace PlayHaven {
	public delegate void SuccessHandler (int requestId );
}
