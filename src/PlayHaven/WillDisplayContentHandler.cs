/*
 * Callback signature whose single argument is the integer request ID.
 */
namespace PlayHaven {
	public delegate void WillDisplayContentHandler(int requestId );
}
