// Stand-in for the OpenBack SDK: it keeps the app code it is handed and sends nothing.
namespace OpenBackUnity
{
	public class OpenBack
	{
		static readonly OpenBack sSharedInstance = new OpenBack();

		public static OpenBack SharedInstance { get { return sSharedInstance; } }

		public string AppCode { get; private set; }

		public void changeAppCode(string inAppCode) { AppCode = inAppCode; }
	}
}
