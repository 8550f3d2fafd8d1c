/*
 * Three purchase outcomes; Buy is zero and so the default value.
 */
namespace PlayHaven {
	public enum PurchaseResolution {
		Buy,
		Cancel,
		Error
	};
	
}
