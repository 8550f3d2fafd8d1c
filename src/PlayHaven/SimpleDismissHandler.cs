/*
 * Parameterless callback signature, unlike the other handlers, which carry a request ID.
 */
namespace PlayHaven {
	public delegate void SimpleDismissHandler();
}
