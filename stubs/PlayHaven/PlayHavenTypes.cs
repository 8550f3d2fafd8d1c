// Stand-in for the PlayHaven SDK: the types that its delegates name; no ad service is reached.
namespace PlayHaven
{
	public class Error {}

	public class Purchase {}

	public class Reward {}
}
