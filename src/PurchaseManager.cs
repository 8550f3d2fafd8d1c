/*
 * Opens in-app purchase flows and finishes them when results come back. InitPurchase checks store
 * readiness and connectivity on mobile or Steam, then instantiates the store UI. PurchaseInit
 * either hands standalone builds to a standalone store, or creates one shared PurchaseManager
 * object, mutes audio and asks the host page to open a purchase page. In the editor it simulates
 * the result instead. EndCashPurchase and EndMembershipPurchase handle the result; a membership
 * purchase with ID 1 reloads parent and subscription data, and Update waits for both before Exit
 * restores input, notifies the message object and fires the membership callbacks once.
 */
using UnityEngine;

public delegate	void OnCashCurrencyPurchased(bool success);
public delegate void MembershipEvent(int inSubscriptionID);

public class PurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Static, so the message object from the latest PurchaseInit call is the one notified with
	/// OnIAPStoreClosed.
	/// </summary>
	private static GameObject			mMessageObject;
		public static OnCashCurrencyPurchased CashCurrencyPurchaseEvent;

	/// <summary>
	/// Set by EndMembershipPurchase for ID 1; Update polls it until both data sets report ready.
	/// </summary>
	private bool 						mWaitSubscriptionRefresh = false;
	private int 						mSubscriptionID = -1;
	/// <summary>
	/// Records that avatar input was disabled, so Exit re-enables it only in that case.
	/// </summary>
	private bool						mHasToEnableInput = false;

	/// <summary>
	/// Multicast handlers; Exit invokes them with the subscription ID and then clears them.
	/// </summary>
	public static MembershipEvent 		mMembershipEventCallback = null;
	
	/// <summary>
	/// Created lazily by PurchaseInit and reused by later calls because it is static.
	/// </summary>
	private static GameObject mInstance = null;

	/// <summary>
	/// Returns false, showing a message box if inShowErrorDB is true, when the store is not ready
	/// or there is no connection on mobile or Steam; other platforms skip the check.
	/// </summary>
	public static bool InitPurchase(IAPStoreCategory iapCategory, GameObject inMessageObject = null, bool inShowErrorDB = true)
	{
		if(UtPlatform.IsMobile() || UtPlatform.IsSteam())
		{
			if(!IAPManager.pIsReady || !UtUtilities.IsConnectedToWWW())
			{
				if(inShowErrorDB)
				{
					KAUIGenericDB kaUIGenericDB = GameUtilities.CreateKAUIGenericDB("PfKAUIGenericDB", "Message");
					kaUIGenericDB.SetButtonVisibility(false, false, true, false);
					kaUIGenericDB._OKMessage = "OnIAPStoreClosed";
					kaUIGenericDB._MessageObject = inMessageObject;
					kaUIGenericDB.SetText(IAPManager.pInstance._StoreUnavailableText.GetLocalizedString(), false);
					kaUIGenericDB.SetExclusive();
					kaUIGenericDB.SetDestroyOnClick(true);
				}	

				// No purchase will run, so pending membership handlers are dropped rather than
				// left for a later Exit.
				mMembershipEventCallback = null;

				return false;
			}
		}
		
		// The store prefab is loaded from Resources, then the category and message object are set
		// on its KAUIIAPStore child.
		GameObject iapStorePrefab = (GameObject)Instantiate((GameObject)RsResourceManager.LoadAssetFromResources("PfUiIAPStore"));

		KAUIIAPStore iapStore = iapStorePrefab.GetComponentInChildren<KAUIIAPStore>();
		iapStore._IAPStoreCategory = iapCategory;
		iapStore._MessageObject = inMessageObject;

		return true;
	}

	public static void PurchaseInit(string storeID, IAPStoreCategory iapCategory, GameObject inMessageObject = null)
	{		
		// Standalone builds outside the editor use their own store UI and skip the rest of this
		// method.
		if(UtPlatform.IsStandAlone() && !Application.isEditor)
		{
			GameObject iapStoreStandalonePrefab = (GameObject)Instantiate((GameObject)RsResourceManager.LoadAssetFromResources("PfUiIAPStoreStandalone"));
			KAUIIAPStandalone iapStoreStandalone = iapStoreStandalonePrefab.GetComponentInChildren<KAUIIAPStandalone>();
			iapStoreStandalone.InitPurchase(storeID, iapCategory, inMessageObject);
			return;
		}

		if(mInstance == null)
		{
			mInstance = new GameObject("PurchaseManager");
			mInstance.AddComponent<PurchaseManager>();
		}

		if(Screen.fullScreen)
		{
			Screen.fullScreen = false;
		}
		// Audio stays muted until EndCashPurchase or EndMembershipPurchase sets the volume back to
		// 1.
		AudioListener.volume = 0;
			
		mMessageObject = inMessageObject;

		// The editor has no host page, so the result is simulated: GEMS ends the cash purchase at
		// once, and any other category reports subscription ID 1, the successful membership path.
		if(Application.isEditor)
		{
			if(iapCategory == IAPStoreCategory.GEMS)
				mInstance.SendMessage("EndCashPurchase");
			else
				mInstance.SendMessage("EndMembershipPurchase", 1);
		}
		else
		{			
			// The host page receives the manager object's name along with the store ID.
			if(iapCategory == IAPStoreCategory.GEMS)
				Application.ExternalCall("OpenCashPurchasePage", mInstance.name, storeID);
			else if(iapCategory == IAPStoreCategory.MEMBERSHIP)
				Application.ExternalCall("OpenMembershipPurchasePage", mInstance.name, storeID);	
		}
	}

	/// <summary>
	/// Handlers accumulate across calls until Exit fires them once and clears them.
	/// </summary>
	public static void SetMembershipEventHandler( MembershipEvent inEvent)
	{
		if( mMembershipEventCallback== null)
		{
			mMembershipEventCallback = inEvent;
		}
		else
		{
			mMembershipEventCallback += inEvent;
		}
	}
	
	/// <summary>
	/// Restores audio, refreshes money from the server and tells the message object the store
	/// closed.
	/// </summary>
	public void EndCashPurchase()
	{		
		AudioListener.volume = 1;
		
		Money.UpdateMoneyFromServer();
		
		if(mMessageObject != null)
		{
			mMessageObject.SendMessage("OnIAPStoreClosed", SendMessageOptions.DontRequireReceiver);
		}
			
	}
	
	/// <summary>
	/// Exit runs only once both reloads started by EndMembershipPurchase are ready, so callbacks
	/// see refreshed data.
	/// </summary>
	public void Update()
	{
		if(mWaitSubscriptionRefresh)
		{
			if(SubscriptionInfo.pIsReady && ParentData.pIsReady)
			{
				mWaitSubscriptionRefresh = false;
				Exit();
			}
		}
	}

	/// <summary>
	/// Example: ID 1 refreshes money, disables input if needed and waits for the data reload; ID 2
	/// refreshes money and exits at once; 0 or less exits without refreshing money.
	/// </summary>
	public void EndMembershipPurchase( int inSubscriptionID)
	{		
		UtDebug.Log("OnBecomeMember : " + inSubscriptionID);

		AudioListener.volume = 1;
		
		mSubscriptionID = inSubscriptionID;

		if(inSubscriptionID > 0)
			Money.UpdateMoneyFromServer();
		
		if(inSubscriptionID == 1)
		{			
			SubscriptionInfo._MembershipPurchased = true;
			
			KAUICursorManager.SetDefaultCursor("Loading", true);
			
			// Disable input to prevent the user from moving its character while the account gets processed
			if(UiJoystick.pInstance != null && UiJoystick.pInstance.IsActive())
			{
				mHasToEnableInput = true;
				AvAvatar.EnableAllInputs(false);
			}
			
			// Refresh parent data and membership data
			ParentData.Reset();
			ParentData.Init();
			
			SubscriptionInfo.Reset();
			SubscriptionInfo.Init();
			
			mWaitSubscriptionRefresh = true;	
		}
		else
		{
			Exit();
		}
	}
	
	/// <summary>
	/// Ends a membership flow by restoring input, notifying the message object, resetting the
	/// cursor from Loading to Arrow and firing callbacks.
	/// </summary>
	private void Exit()
	{			
		if(mHasToEnableInput)
		{
			mHasToEnableInput = false;
			AvAvatar.EnableAllInputs(true);
		}
		
		if(mMessageObject != null)
		{
			mMessageObject.SendMessage("OnIAPStoreClosed", SendMessageOptions.DontRequireReceiver);
		}
		
		KAUICursorManager.SetDefaultCursor("Arrow", true);
		
		if(mMembershipEventCallback != null)
		{
			mMembershipEventCallback(mSubscriptionID);
			// Cleared after firing, so each purchase needs its handlers registered again.
			mMembershipEventCallback = null;
		}
			
	}
}
