using UnityEngine;

/// <summary>
/// The standalone build's store: it hands one purchase to the billing service and closes when it
/// comes back, telling the message object.
/// </summary>
public class KAUIIAPStandalone : KAUI
{
	GameObject mMessageObject;

	public void InitPurchase(string inStoreID, IAPStoreCategory inCategory, GameObject inMessageObject)
	{
		mMessageObject = inMessageObject;
		BillingStore.Purchase(inStoreID, OnPurchaseDone);
	}

	void OnPurchaseDone(bool inPaid)
	{
		if (inPaid)
			Money.UpdateMoneyFromServer();
		if (mMessageObject != null)
			mMessageObject.SendMessage("OnIAPStoreClosed", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
