/// <summary>
/// The in-app purchase store, over the platform's billing service.
/// </summary>
public class IAPManager : KAMonoBase
{
	public LocaleString _StoreUnavailableText = new LocaleString("The store is not available right now. Please try again later.");

	static IAPManager mInstance = null;

	public static IAPManager pInstance
	{
		get { return mInstance; }
	}

	public static bool pIsReady
	{
		get { return mInstance != null && BillingStore.IsReady; }
	}

	void Awake()
	{
		mInstance = this;
	}
}
