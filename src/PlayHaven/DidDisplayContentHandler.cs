/*
 * Callback signature taking only the integer ID of a request.
 */
namespace PlayHaven {
	public delegate void DidDisplayContentHandler(int requestId);
}
