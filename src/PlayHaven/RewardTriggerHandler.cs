/*
 * Callback signature passing a request ID together with a Reward.
 */
namespace PlayHaven {
	public delegate void RewardTriggerHandler (int requestId, Reward reward );
}
