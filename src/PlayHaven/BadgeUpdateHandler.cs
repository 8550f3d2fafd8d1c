/*
 * Callback signature receiving a request ID and a badge string.
 */
namespace PlayHaven {
	public delegate void BadgeUpdateHandler(int requestId, string badge ); 
}
